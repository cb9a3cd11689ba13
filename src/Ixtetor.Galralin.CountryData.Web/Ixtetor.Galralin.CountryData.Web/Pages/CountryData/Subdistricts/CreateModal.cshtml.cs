/*
 * A GET request fills a district dropdown and, when an Id is given, replaces the empty DTO with
 * the stored subdistrict. A POST request saves the bound DTO and answers with no content.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.CountryData.Subdistricts;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdistricts;

// Also the edit modal's model: with an Id it loads and updates that subdistrict.
public class CreateModalModel(ISubdistrictsAppService subdistrictsAppService) : CountryDataPageModel
{
    protected ISubdistrictsAppService _subdistrictsAppService = subdistrictsAppService;

    /// <summary>
    /// SupportsGet lets Id bind from the query string when the modal is opened, as well as from
    /// posted data.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid? Id { get; set; }

    [BindProperty]
    public SubdistrictCreateDto Subdistrict { get; set; } = new();

    public List<SelectListItem> DistrictLookupListRequired { get; set; } = [];

    public virtual async Task OnGetAsync()
    {
        if (Id != null)
        {
            // Keeps only the subdistrict part of the joined row; the lookup throws when no row
            // matches Id.
            Subdistrict = (await _subdistrictsAppService.GetWithNavigationPropertiesAsync(Id.Value).ConfigureAwait(false)).Subdistrict;
        }
        // Filled after the optional load, so the dropdown can show the stored DistrictId as
        // selected.
        DistrictLookupListRequired.AddRange(await GetLookupListAsync(_subdistrictsAppService.GetDistrictLookupAsync).ConfigureAwait(false));
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // Without an Id, the bound DTO is created. With one, it is copied into an update DTO with
        // the same properties and applied to that Id.
        await (Id == null ? _subdistrictsAppService.CreateAsync(Subdistrict)
            : _subdistrictsAppService.UpdateAsync(Id.Value, ObjectMapper.Map<SubdistrictCreateDto, SubdistrictUpdateDto>(Subdistrict))).ConfigureAwait(false);
        return NoContent();
    }
}
