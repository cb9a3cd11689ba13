/*
 * Abstract base for the districts index page model. It holds filter values and a subdivision
 * dropdown that OnGetAsync fills from the districts service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.RazorPages;
using Ixtetor.Galralin.CountryData.Districts;
using Ixtetor.Galralin.CountryData.Shared;
using Ixtetor.Galralin.Application.Dtos;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Districts;

public abstract class IndexModelBase : CountryDataPageModel
{
    protected IDistrictsAppService _districtsAppService;
    
    public uint? NumericCodeFilterMin { get; set; }
	
	public uint? NumericCodeFilterMax { get; set; }
	public string CodeFilter { get; set; }

	public string NameFilter { get; set; }
    
    /// <summary>
    /// SelectItems names the list that supplies this dropdown's options. The property is a
    /// non-nullable Guid, so it defaults to Guid.Empty.
    /// </summary>
    [SelectItems(nameof(SubdivisionLookupList))]
    public Guid SubdivisionIdFilter { get; set; }

    /// <summary>
    /// Starts with one entry whose text and value are empty, so the dropdown offers a blank choice
    /// ahead of the subdivisions that OnGetAsync appends after it.
    /// </summary>
    public List<SelectListItem> SubdivisionLookupList { get; set; } = new List<SelectListItem>
    {
        new SelectListItem(string.Empty, "")
    };
    
    public IndexModelBase(IDistrictsAppService districtsAppService)
    {
        _districtsAppService = districtsAppService;
    }

    public virtual async Task OnGetAsync()
    {
        SubdivisionLookupList.AddRange(await GetLookupListAsync(_districtsAppService.GetSubdivisionLookupAsync).ConfigureAwait(false));
    }
}
