/*
 * Subdistrict service: it lists, exports and saves subdistricts through the shared base. It adds
 * numeric-code and district filters, joins each subdistrict to its district to build rows, and
 * offers districts as a lookup for dropdowns.
 */
using Ixtetor.Galralin.Application.Dtos;
using Ixtetor.Galralin.CountryData.Districts;
using Ixtetor.Galralin.CountryData.Shared;
using Mapster;

namespace Ixtetor.Galralin.CountryData.Subdistricts;

public interface ISubdistrictsAppService : ICountryDataAppService<GetSubdistrictsInput, SubdistrictWithNavigationPropertiesDto>
{
    Task<SubdistrictDto> CreateAsync(SubdistrictCreateDto input);

    Task<SubdistrictDto> UpdateAsync(Guid id, SubdistrictUpdateDto input);

    Task<PagedResultDto<LookupDto<Guid>>> GetDistrictLookupAsync(LookupRequestDto input);
}

public class SubdistrictsAppService(CountryDataDbContext dbContext)
    : CountryDataAppService<Subdistrict, SubdistrictDto, SubdistrictCreateDto, SubdistrictUpdateDto, GetSubdistrictsInput, SubdistrictWithNavigationPropertiesDto>(dbContext), ISubdistrictsAppService
{
    /// <summary>
    /// Returns districts ordered by name and capped by the request, as Id and name pairs.
    /// </summary>
    public virtual Task<PagedResultDto<LookupDto<Guid>>> GetDistrictLookupAsync(LookupRequestDto input) => LookupAsync(_dbContext.Districts, input);

    /// <summary>
    /// The numeric bounds are inclusive, and each condition is skipped when its filter is null. For
    /// example, Max 9 alone keeps codes 0 through 9.
    /// </summary>
    protected override IQueryable<Subdistrict> Filter(GetSubdistrictsInput input) => base.Filter(input)
        .Where(x => input.NumericCodeFilterMin == null || x.NumericCode >= input.NumericCodeFilterMin)
        .Where(x => input.NumericCodeFilterMax == null || x.NumericCode <= input.NumericCodeFilterMax)
        .Where(x => input.DistrictIdFilter == null || x.DistrictId == input.DistrictIdFilter);

    /// <summary>
    /// This is an inner join, so a subdistrict whose DistrictId has no district produces no row.
    /// </summary>
    protected override IQueryable<SubdistrictWithNavigationPropertiesDto> ToRows(IQueryable<Subdistrict> query) =>
        from subdistrict in query
        join district in _dbContext.Districts on subdistrict.DistrictId equals district.Id
        select new SubdistrictWithNavigationPropertiesDto { Subdistrict = subdistrict.Adapt<SubdistrictDto>(), District = district.Adapt<DistrictDto>() };

    /// <summary>
    /// Flattens the joined row, keeping only the district's name as its column.
    /// </summary>
    protected override object ToExcelRow(SubdistrictWithNavigationPropertiesDto row) =>
        new { row.Subdistrict.NumericCode, row.Subdistrict.Code, row.Subdistrict.Name, District = row.District.Name };
}
