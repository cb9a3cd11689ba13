/*
 * Country service: it reads one country, lists and exports countries with filters on every code
 * column, and saves through the shared base. Countries have no parent, so list rows are the
 * country DTOs themselves rather than the result of a join.
 */
using System.Linq.Expressions;
using Mapster;

namespace Ixtetor.Galralin.CountryData.Countries;

public interface ICountriesAppService : ICountryDataAppService<GetCountriesInput, CountryDto>
{
    Task<CountryDto> GetAsync(Guid id);

    Task<CountryDto> CreateAsync(CountryCreateDto input);

    Task<CountryDto> UpdateAsync(Guid id, CountryUpdateDto input);
}

public class CountriesAppService(CountryDataDbContext dbContext)
    : CountryDataAppService<Country, CountryDto, CountryCreateDto, CountryUpdateDto, GetCountriesInput, CountryDto>(dbContext), ICountriesAppService
{
    /// <summary>
    /// FindAsync looks up by primary key and can answer from an entity the context already tracks.
    /// </summary>
    public virtual async Task<CountryDto> GetAsync(Guid id) => (await _dbContext.Countries.FindAsync(id)).Adapt<CountryDto>();

    /// <summary>
    /// Free text matches when any of these six columns contains it. This is wider than the base,
    /// which checks only Code and Name.
    /// </summary>
    protected override Expression<Func<Country, bool>> MatchesText(string text) => x => x.Code.Contains(text) || x.Name.Contains(text)
        || x.Iso2Code.Contains(text) || x.FipsCode.Contains(text) || x.CurrencyCode.Contains(text) || x.PhoneCode.Contains(text);

    /// <summary>
    /// Each bound is inclusive and is skipped when null. With Min 100 and Max 200, codes 100
    /// through 200 remain.
    /// </summary>
    protected override IQueryable<Country> Filter(GetCountriesInput input) => base.Filter(input)
        .Where(x => input.NumericCodeFilterMin == null || x.NumericCode >= input.NumericCodeFilterMin)
        .Where(x => input.NumericCodeFilterMax == null || x.NumericCode <= input.NumericCodeFilterMax)
        .Where(x => input.Iso2CodeFilter == null || x.Iso2Code.Contains(input.Iso2CodeFilter))
        .Where(x => input.FipsCodeFilter == null || x.FipsCode.Contains(input.FipsCodeFilter))
        .Where(x => input.CurrencyCodeFilter == null || x.CurrencyCode.Contains(input.CurrencyCodeFilter))
        .Where(x => input.PhoneCodeFilter == null || x.PhoneCode.Contains(input.PhoneCodeFilter));

    /// <summary>
    /// Projects inside the query, so only the DTO's columns are read.
    /// </summary>
    protected override IQueryable<CountryDto> ToRows(IQueryable<Country> query) => query.ProjectToType<CountryDto>();

    /// <summary>
    /// Gives one spreadsheet column per listed property, in this order.
    /// </summary>
    protected override object ToExcelRow(CountryDto row) =>
        new { row.NumericCode, row.Code, row.Name, row.Iso2Code, row.FipsCode, row.CurrencyCode, row.PhoneCode };
}
