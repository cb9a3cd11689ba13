using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.CountryData.Subdistricts;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdistricts;

public class CreateModalModel(ISubdistrictsAppService subdistrictsAppService) : CountryDataPageModel
{
    protected ISubdistrictsAppService _subdistrictsAppService = subdistrictsAppService;

    [BindProperty]
    public SubdistrictCreateDto Subdistrict { get; set; } = new();

    public List<SelectListItem> DistrictLookupListRequired { get; set; } = [];

    public virtual async Task OnGetAsync()
    {
        DistrictLookupListRequired.AddRange(await GetLookupListAsync(_subdistrictsAppService.GetDistrictLookupAsync).ConfigureAwait(false));
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        await _subdistrictsAppService.CreateAsync(Subdistrict).ConfigureAwait(false);
        return NoContent();
    }
}
