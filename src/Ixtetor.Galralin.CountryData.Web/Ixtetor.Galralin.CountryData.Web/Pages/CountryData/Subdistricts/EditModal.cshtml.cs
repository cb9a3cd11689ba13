using Microsoft.AspNetCore.Mvc;
using Ixtetor.Galralin.CountryData.Subdistricts;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdistricts;

public class EditModalModel(ISubdistrictsAppService subdistrictsAppService) : CreateModalModel(subdistrictsAppService)
{
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    public override async Task OnGetAsync()
    {
        Subdistrict = ObjectMapper.Map<SubdistrictDto, SubdistrictCreateDto>((await _subdistrictsAppService.GetWithNavigationPropertiesAsync(Id).ConfigureAwait(false)).Subdistrict);
        await base.OnGetAsync().ConfigureAwait(false);
    }

    public override async Task<IActionResult> OnPostAsync()
    {
        await _subdistrictsAppService.UpdateAsync(Id, ObjectMapper.Map<SubdistrictCreateDto, SubdistrictUpdateDto>(Subdistrict)).ConfigureAwait(false);
        return NoContent();
    }
}
