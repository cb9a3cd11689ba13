/*
 * EF Core context with the four tables. The base service reaches each one through Set<TEntity>(),
 * and the subclasses join through these sets.
 */
using Ixtetor.Galralin.CountryData.Countries;
using Ixtetor.Galralin.CountryData.Districts;
using Ixtetor.Galralin.CountryData.Subdistricts;
using Ixtetor.Galralin.CountryData.Subdivisions;
using Microsoft.EntityFrameworkCore;

namespace Ixtetor.Galralin.CountryData;

public class CountryDataDbContext(DbContextOptions<CountryDataDbContext> options) : DbContext(options)
{
    public DbSet<Country> Countries { get; set; }

    public DbSet<Subdivision> Subdivisions { get; set; }

    public DbSet<District> Districts { get; set; }

    public DbSet<Subdistrict> Subdistricts { get; set; }
}
