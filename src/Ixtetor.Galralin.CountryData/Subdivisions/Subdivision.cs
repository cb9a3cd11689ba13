/*
 * Subdivision entity, which points to its country by CountryId alone, with its create, update and
 * read DTOs and its list filters.
 */
using System.ComponentModel.DataAnnotations;
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Subdivisions;

public class Subdivision : CountryDataEntity
{
    public uint NumericCode { get; set; }
    public Guid CountryId { get; set; }
}

/// <summary>
/// Code and Name carry Required, which the base service checks before saving.
/// </summary>
public class SubdivisionCreateDto
{
    public uint NumericCode { get; set; }
    [Required]
    public string Code { get; set; }
    [Required]
    public string Name { get; set; }
    public Guid CountryId { get; set; }
}

public class SubdivisionUpdateDto : SubdivisionCreateDto;

public class SubdivisionDto : SubdivisionCreateDto
{
    public Guid Id { get; set; }
}

/// <summary>
/// A joined row pairing the subdivision with the country its CountryId names.
/// </summary>
public class SubdivisionWithNavigationPropertiesDto
{
    public SubdivisionDto Subdivision { get; set; }
    public CountryDto Country { get; set; }
}

public class GetSubdivisionsInput : GetCountryDataInput
{
    public uint? NumericCodeFilterMin { get; set; }
    public uint? NumericCodeFilterMax { get; set; }
    /// <summary>
    /// Null means any country; a value keeps only subdivisions with exactly that Id.
    /// </summary>
    public Guid? CountryIdFilter { get; set; }
}
