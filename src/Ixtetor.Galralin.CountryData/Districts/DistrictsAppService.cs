/*
 * District service: it lists, exports and saves districts through the shared base. It adds
 * numeric-code and subdivision filters, joins each district to its subdivision to build rows, and
 * offers subdivisions as a lookup for dropdowns.
 */
using Ixtetor.Galralin.Application.Dtos;
using Ixtetor.Galralin.CountryData.Subdivisions;
using Ixtetor.Galralin.CountryData.Shared;
using Mapster;

namespace Ixtetor.Galralin.CountryData.Districts;

public interface IDistrictsAppService : ICountryDataAppService<GetDistrictsInput, DistrictWithNavigationPropertiesDto>
{
    Task<DistrictDto> CreateAsync(DistrictCreateDto input);

    Task<DistrictDto> UpdateAsync(Guid id, DistrictUpdateDto input);

    Task<PagedResultDto<LookupDto<Guid>>> GetSubdivisionLookupAsync(LookupRequestDto input);
}

public class DistrictsAppService(CountryDataDbContext dbContext)
    : CountryDataAppService<District, DistrictDto, DistrictCreateDto, DistrictUpdateDto, GetDistrictsInput, DistrictWithNavigationPropertiesDto>(dbContext), IDistrictsAppService
{
    /// <summary>
    /// Returns subdivisions ordered by name and capped by the request, as Id and name pairs.
    /// </summary>
    public virtual Task<PagedResultDto<LookupDto<Guid>>> GetSubdivisionLookupAsync(LookupRequestDto input) => LookupAsync(_dbContext.Subdivisions, input);

    /// <summary>
    /// The numeric bounds are inclusive, and each condition is skipped when its filter is null. For
    /// example, Min 5 alone keeps codes 5 and above.
    /// </summary>
    protected override IQueryable<District> Filter(GetDistrictsInput input) => base.Filter(input)
        .Where(x => input.NumericCodeFilterMin == null || x.NumericCode >= input.NumericCodeFilterMin)
        .Where(x => input.NumericCodeFilterMax == null || x.NumericCode <= input.NumericCodeFilterMax)
        .Where(x => input.SubdivisionIdFilter == null || x.SubdivisionId == input.SubdivisionIdFilter);

    /// <summary>
    /// This is an inner join, so a district whose SubdivisionId has no subdivision produces no row.
    /// </summary>
    protected override IQueryable<DistrictWithNavigationPropertiesDto> ToRows(IQueryable<District> query) =>
        from district in query
        join subdivision in _dbContext.Subdivisions on district.SubdivisionId equals subdivision.Id
        select new DistrictWithNavigationPropertiesDto { District = district.Adapt<DistrictDto>(), Subdivision = subdivision.Adapt<SubdivisionDto>() };

    /// <summary>
    /// Flattens the joined row, keeping only the subdivision's name as its column.
    /// </summary>
    protected override object ToExcelRow(DistrictWithNavigationPropertiesDto row) =>
        new { row.District.NumericCode, row.District.Code, row.District.Name, Subdivision = row.Subdivision.Name };
}
