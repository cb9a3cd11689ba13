/*
 * Keeps the subdistrict page's search filters, bound from the query string on GET and from the
 * form on POST. Both POST handlers redirect to the same page with those filters, so they end up in
 * the URL and a refresh repeats a GET instead of the post.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.Layout;
using Ixtetor.Galralin.CountryData.Localization;
using Ixtetor.Galralin.CountryData.Permissions;
using Ixtetor.Galralin.CountryData.Subdistricts;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.RazorPages;
using Microsoft.Extensions.Localization;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdistricts;

public class IndexModel : GalralinPageModel
{
	/// <summary>
	/// SupportsGet lets these bounds bind from the query string that the redirects produce.
	/// </summary>
	[BindProperty(SupportsGet = true)]
	public uint? NumericCodeFilterMin { get; set; }

	[BindProperty(SupportsGet = true)]
	public uint? NumericCodeFilterMax { get; set; }

	[BindProperty(SupportsGet = true)]
	public string? CodeFilter { get; set; }

	[BindProperty(SupportsGet = true)]
	public string? NameFilter { get; set; }

	/// <summary>
	/// Not nullable, so a missing value leaves the type's default instead of null.
	/// </summary>
	[BindProperty(SupportsGet = true)]
	public Guid DistrictIdFilter { get; set; }
	public SubdistrictWithNavigationPropertiesDto? SubdistrictWithNavigationProperties { get; set; }

	protected ISubdistrictsAppService _subdistrictsAppService;

	public IndexModel(ISubdistrictsAppService subdistrictsAppService)
	{
		_subdistrictsAppService = subdistrictsAppService;
	}

	public virtual Task OnGetAsync()
	{
		return Task.CompletedTask;
	}

	public virtual async Task<IActionResult> OnPostSearchAsync()
	{
		// Each filter becomes a query-string value that the SupportsGet bindings read back.
		return RedirectToPage("./Index", new { NumericCodeFilterMin = NumericCodeFilterMin, NumericCodeFilterMax = NumericCodeFilterMax, NameFilter = NameFilter, CodeFilter = CodeFilter, DistrictIdFilter = DistrictIdFilter});
	}

	public virtual async Task<IActionResult> OnPostAsync()
	{
		// Same redirect as the search handler, so a plain form post applies the filters the same
		// way.
		return RedirectToPage("./Index", new { NumericCodeFilterMin = NumericCodeFilterMin, NumericCodeFilterMax = NumericCodeFilterMax, NameFilter = NameFilter, CodeFilter = CodeFilter, DistrictIdFilter = DistrictIdFilter});
	}
}
