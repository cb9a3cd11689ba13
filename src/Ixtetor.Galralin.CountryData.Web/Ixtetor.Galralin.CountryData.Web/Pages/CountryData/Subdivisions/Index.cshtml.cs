/*
 * Page model for the subdivisions index. It holds filter values and a country dropdown whose
 * options OnGetAsync appends from the country lookup.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Ixtetor.Galralin.CountryData.Subdivisions;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdivisions;

public class IndexModel(ISubdivisionsAppService subdivisionsAppService) : CountryDataPageModel
{
    protected ISubdivisionsAppService _subdivisionsAppService = subdivisionsAppService;

    public uint? NumericCodeFilterMin { get; set; }

    public uint? NumericCodeFilterMax { get; set; }

    public string CodeFilter { get; set; }

    public string NameFilter { get; set; }

    [SelectItems(nameof(CountryLookupList))]
    public Guid? CountryIdFilter { get; set; }

    /// <summary>
    /// The single entry with empty text and value comes first and gives a blank choice.
    /// CountryIdFilter is nullable, so it can hold no selection.
    /// </summary>
    public List<SelectListItem> CountryLookupList { get; set; } = [new(string.Empty, "")];

    public virtual async Task OnGetAsync()
    {
        CountryLookupList.AddRange(await GetLookupListAsync(_subdivisionsAppService.GetCountryLookupAsync).ConfigureAwait(false));
    }
}
