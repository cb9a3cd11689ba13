using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.CountryData.Subdivisions;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdivisions;

public class CreateModalModel(ISubdivisionsAppService subdivisionsAppService) : CountryDataPageModel
{
    protected ISubdivisionsAppService _subdivisionsAppService = subdivisionsAppService;

    [BindProperty]
    public SubdivisionCreateDto Subdivision { get; set; } = new();

    public List<SelectListItem> CountryLookupListRequired { get; set; } = [];

    public virtual async Task OnGetAsync()
    {
        CountryLookupListRequired.AddRange(await GetLookupListAsync(_subdivisionsAppService.GetCountryLookupAsync).ConfigureAwait(false));
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        await _subdivisionsAppService.CreateAsync(Subdivision).ConfigureAwait(false);
        return NoContent();
    }
}
