using Microsoft.AspNetCore.Mvc;
using Ixtetor.Galralin.CountryData.Subdivisions;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdivisions;

public class EditModalModel(ISubdivisionsAppService subdivisionsAppService) : CreateModalModel(subdivisionsAppService)
{
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    public override async Task OnGetAsync()
    {
        Subdivision = ObjectMapper.Map<SubdivisionDto, SubdivisionCreateDto>((await _subdivisionsAppService.GetWithNavigationPropertiesAsync(Id).ConfigureAwait(false)).Subdivision);
        await base.OnGetAsync().ConfigureAwait(false);
    }

    public override async Task<IActionResult> OnPostAsync()
    {
        await _subdivisionsAppService.UpdateAsync(Id, ObjectMapper.Map<SubdivisionCreateDto, SubdivisionUpdateDto>(Subdivision)).ConfigureAwait(false);
        return NoContent();
    }
}
