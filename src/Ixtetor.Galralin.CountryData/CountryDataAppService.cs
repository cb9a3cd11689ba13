/*
 * Generic base for the four entity services. Listing runs Filter, then PageAsync, which orders by
 * Name, caps the count and applies the subclass's ToRows projection. The Excel export reuses that
 * list, so it sees the same filters and cap. Create and update both go through SaveAsync, which
 * validates the input DTO, copies it onto a new or found entity and saves. Subclasses supply
 * ToRows and ToExcelRow and may widen Filter and MatchesText.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Ixtetor.Galralin.Application.Dtos;
using Ixtetor.Galralin.CountryData.Shared;
using Mapster;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;

namespace Ixtetor.Galralin.CountryData;

public interface ICountryDataAppService<TInput, TRow>
{
    Task<PagedResultDto<TRow>> GetListAsync(TInput input);

    Task<TRow> GetWithNavigationPropertiesAsync(Guid id);

    Task<byte[]> GetListAsExcelFileAsync(TInput input);
}

public abstract class GetCountryDataInput : PagedResultRequestDto
{
    public string FilterText { get; set; }
    public string CodeFilter { get; set; }
    public string NameFilter { get; set; }
}

public abstract class CountryDataAppService<TEntity, TDto, TCreateDto, TUpdateDto, TInput, TRow>(CountryDataDbContext dbContext)
    : ICountryDataAppService<TInput, TRow>
    where TEntity : CountryDataEntity, new()
    where TInput : GetCountryDataInput
{
    protected CountryDataDbContext _dbContext = dbContext;

    protected abstract IQueryable<TRow> ToRows(IQueryable<TEntity> query);

    protected abstract object ToExcelRow(TRow row);

    protected virtual Expression<Func<TEntity, bool>> MatchesText(string text) => x => x.Code.Contains(text) || x.Name.Contains(text);

    protected virtual IQueryable<TEntity> Filter(TInput input) => _dbContext.Set<TEntity>()
        .Where(input.FilterText == null ? x => true : MatchesText(input.FilterText))
        .Where(x => input.CodeFilter == null || x.Code.Contains(input.CodeFilter))
        .Where(x => input.NameFilter == null || x.Name.Contains(input.NameFilter));

    public virtual Task<PagedResultDto<TRow>> GetListAsync(TInput input) => PageAsync(Filter(input), input, ToRows);

    /// <summary>
    /// SingleAsync throws when no row matches, which includes a row that ToRows leaves out.
    /// </summary>
    public virtual Task<TRow> GetWithNavigationPropertiesAsync(Guid id) => ToRows(_dbContext.Set<TEntity>().Where(x => x.Id == id)).SingleAsync();

    public virtual async Task<byte[]> GetListAsExcelFileAsync(TInput input)
    {
        var stream = new MemoryStream();
        // Writes the capped, filtered rows as an .xlsx workbook, with one column per property of
        // the object that ToExcelRow returns.
        await stream.SaveAsAsync((await GetListAsync(input)).Items.Select(ToExcelRow));
        return stream.ToArray();
    }

    /// <summary>
    /// The new entity is added to the context before validation. EF Core fills its Guid key on add,
    /// and the DTOs carry no Id that could overwrite it.
    /// </summary>
    public virtual Task<TDto> CreateAsync(TCreateDto input) => SaveAsync(input, _dbContext.Add(new TEntity()).Entity);

    public virtual async Task<TDto> UpdateAsync(Guid id, TUpdateDto input) => await SaveAsync(input, await _dbContext.FindAsync<TEntity>(id));

    protected virtual async Task<TDto> SaveAsync<T>(T input, TEntity entity)
    {
        // With validateAllProperties set to true, every attribute is checked, not only Required. A
        // failure throws ValidationException before SaveChangesAsync runs.
        Validator.ValidateObject(input, new ValidationContext(input), true);
        // Copies the matching properties from the DTO onto the tracked entity, so SaveChangesAsync
        // writes them.
        input.Adapt(entity);
        await _dbContext.SaveChangesAsync();
        return entity.Adapt<TDto>();
    }

    protected static Task<PagedResultDto<LookupDto<Guid>>> LookupAsync<T>(IQueryable<T> query, LookupRequestDto input) where T : CountryDataEntity =>
        PageAsync(query, input, page => page.Select(x => new LookupDto<Guid> { Id = x.Id, DisplayName = x.Name }));

    /// <summary>
    /// Ordering by Name comes before Take, so the cap keeps the first names. For example,
    /// MaxResultCount 2 over C, A and B keeps A and B. The projection runs on the capped query.
    /// </summary>
    protected static async Task<PagedResultDto<TOut>> PageAsync<T, TOut>(IQueryable<T> query, PagedResultRequestDto input, Func<IQueryable<T>, IQueryable<TOut>> select)
        where T : CountryDataEntity =>
        new(await select(query.OrderBy(x => x.Name).Take(input.MaxResultCount)).ToListAsync());
}
