/*
 * A GET request fills a country dropdown and, when an Id is given, replaces the empty DTO with the
 * stored subdivision. A POST request saves the bound DTO and answers with no content.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.CountryData.Subdivisions;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Subdivisions;

// Also the edit modal's model: with an Id it loads and updates that subdivision.
public class CreateModalModel(ISubdivisionsAppService subdivisionsAppService) : CountryDataPageModel
{
    protected ISubdivisionsAppService _subdivisionsAppService = subdivisionsAppService;

    /// <summary>
    /// SupportsGet lets Id bind from the query string when the modal is opened, as well as from
    /// posted data.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid? Id { get; set; }

    [BindProperty]
    public SubdivisionCreateDto Subdivision { get; set; } = new();

    public List<SelectListItem> CountryLookupListRequired { get; set; } = [];

    public virtual async Task OnGetAsync()
    {
        if (Id != null)
        {
            // Keeps only the subdivision part of the joined row; the lookup throws when no row
            // matches Id.
            Subdivision = (await _subdivisionsAppService.GetWithNavigationPropertiesAsync(Id.Value).ConfigureAwait(false)).Subdivision;
        }
        // Filled after the optional load, so the dropdown can show the stored CountryId as
        // selected.
        CountryLookupListRequired.AddRange(await GetLookupListAsync(_subdivisionsAppService.GetCountryLookupAsync).ConfigureAwait(false));
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // Without an Id, the bound DTO is created. With one, it is copied into an update DTO with
        // the same properties and applied to that Id.
        await (Id == null ? _subdivisionsAppService.CreateAsync(Subdivision)
            : _subdivisionsAppService.UpdateAsync(Id.Value, ObjectMapper.Map<SubdivisionCreateDto, SubdivisionUpdateDto>(Subdivision))).ConfigureAwait(false);
        return NoContent();
    }
}
