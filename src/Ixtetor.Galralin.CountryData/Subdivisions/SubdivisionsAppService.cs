/*
 * Subdivision service: it lists, exports and saves subdivisions through the shared base. It adds
 * numeric-code and country filters, joins each subdivision to its country to build rows, and
 * offers countries as a lookup for dropdowns.
 */
using Ixtetor.Galralin.Application.Dtos;
using Ixtetor.Galralin.CountryData.Countries;
using Ixtetor.Galralin.CountryData.Shared;
using Mapster;

namespace Ixtetor.Galralin.CountryData.Subdivisions;

public interface ISubdivisionsAppService : ICountryDataAppService<GetSubdivisionsInput, SubdivisionWithNavigationPropertiesDto>
{
    Task<SubdivisionDto> CreateAsync(SubdivisionCreateDto input);

    Task<SubdivisionDto> UpdateAsync(Guid id, SubdivisionUpdateDto input);

    Task<PagedResultDto<LookupDto<Guid>>> GetCountryLookupAsync(LookupRequestDto input);
}

public class SubdivisionsAppService(CountryDataDbContext dbContext)
    : CountryDataAppService<Subdivision, SubdivisionDto, SubdivisionCreateDto, SubdivisionUpdateDto, GetSubdivisionsInput, SubdivisionWithNavigationPropertiesDto>(dbContext), ISubdivisionsAppService
{
    /// <summary>
    /// Returns countries ordered by name and capped by the request, as Id and name pairs.
    /// </summary>
    public virtual Task<PagedResultDto<LookupDto<Guid>>> GetCountryLookupAsync(LookupRequestDto input) => LookupAsync(_dbContext.Countries, input);

    /// <summary>
    /// The numeric bounds are inclusive, and each condition is skipped when its filter is null. For
    /// example, Min 3 and Max 3 keep only code 3.
    /// </summary>
    protected override IQueryable<Subdivision> Filter(GetSubdivisionsInput input) => base.Filter(input)
        .Where(x => input.NumericCodeFilterMin == null || x.NumericCode >= input.NumericCodeFilterMin)
        .Where(x => input.NumericCodeFilterMax == null || x.NumericCode <= input.NumericCodeFilterMax)
        .Where(x => input.CountryIdFilter == null || x.CountryId == input.CountryIdFilter);

    /// <summary>
    /// This is an inner join, so a subdivision whose CountryId has no country produces no row.
    /// </summary>
    protected override IQueryable<SubdivisionWithNavigationPropertiesDto> ToRows(IQueryable<Subdivision> query) =>
        from subdivision in query
        join country in _dbContext.Countries on subdivision.CountryId equals country.Id
        select new SubdivisionWithNavigationPropertiesDto { Subdivision = subdivision.Adapt<SubdivisionDto>(), Country = country.Adapt<CountryDto>() };

    /// <summary>
    /// Flattens the joined row, keeping only the country's name as its column.
    /// </summary>
    protected override object ToExcelRow(SubdivisionWithNavigationPropertiesDto row) =>
        new { row.Subdivision.NumericCode, row.Subdivision.Code, row.Subdivision.Name, Country = row.Country.Name };
}
