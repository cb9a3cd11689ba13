/*
 * Backs the district create modal. A GET request fills the subdivision dropdown from the lookup. A
 * POST request sends the bound district to the service and answers with no content.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.CountryData.Districts;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Districts;

public class CreateModalModel(IDistrictsAppService districtsAppService) : CountryDataPageModel
{
    protected IDistrictsAppService _districtsAppService = districtsAppService;

    [BindProperty]
    public DistrictCreateDto District { get; set; } = new();

    public List<SelectListItem> SubdivisionLookupListRequired { get; set; } = [];

    public virtual async Task OnGetAsync()
    {
        // The list is filled only on GET; POST returns no content, so it has no need of the list.
        SubdivisionLookupListRequired.AddRange(await GetLookupListAsync(_districtsAppService.GetSubdivisionLookupAsync).ConfigureAwait(false));
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // CreateAsync validates the DTO and throws before saving when Code or Name is missing.
        await _districtsAppService.CreateAsync(District).ConfigureAwait(false);
        return NoContent();
    }
}
