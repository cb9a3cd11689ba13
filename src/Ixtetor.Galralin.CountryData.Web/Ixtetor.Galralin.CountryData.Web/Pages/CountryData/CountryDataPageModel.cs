/*
 * Abstract page model base whose helper turns a lookup service call into entries for a dropdown
 * list.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.Application.Dtos;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.RazorPages;
using Ixtetor.Galralin.CountryData.Shared;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData;

public abstract class CountryDataPageModel : GalralinPageModel
{
    /// <summary>
    /// Calls the given lookup with a default request, then maps each returned item to an entry
    /// whose text is its display name and whose value is its Id as a string.
    /// </summary>
    protected static async Task<IEnumerable<SelectListItem>> GetLookupListAsync(Func<LookupRequestDto, Task<PagedResultDto<LookupDto<Guid>>>> getLookupAsync) =>
        (await getLookupAsync(new LookupRequestDto()).ConfigureAwait(false)).Items
            .Select(t => new SelectListItem(t.DisplayName, t.Id.ToString()));
}
