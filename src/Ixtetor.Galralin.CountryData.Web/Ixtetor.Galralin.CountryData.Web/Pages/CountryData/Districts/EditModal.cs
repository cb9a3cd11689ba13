/*
 * Page model behind the edit-district modal. OnGetAsync loads the district with its navigation
 * properties, maps only the district part into the bound District, and fills a subdivision
 * dropdown. OnPostAsync sends Id and the mapped update DTO to the districts service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.CountryData.Districts;
using Ixtetor.Galralin.CountryData.Shared;
using Ixtetor.Galralin.Application.Dtos;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Districts;

public abstract class EditModalModelBase : CountryDataPageModel
{
    #pragma warning disable CS8618

    protected IDistrictsAppService _districtsAppService;
    
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public DistrictUpdateViewModel District { get; set; }

    /// <summary>
    /// Starts empty and is filled only by OnGetAsync, since the post returns 204 and renders no
    /// form.
    /// </summary>
    public List<SelectListItem> SubdivisionLookupListRequired { get; set; } = new List<SelectListItem>();
    
    public EditModalModelBase(IDistrictsAppService districtsAppService)
    {
        _districtsAppService = districtsAppService;
        District = new DistrictUpdateViewModel();
    }

    public virtual async Task OnGetAsync()
    {
        var districtWithNavigationPropertiesDto = await _districtsAppService.GetWithNavigationPropertiesAsync(Id).ConfigureAwait(false);
        District = ObjectMapper.Map<DistrictDto, DistrictUpdateViewModel>(districtWithNavigationPropertiesDto.District);

        // The service's lookup method is passed in as a delegate, and the returned items are
        // appended to the existing list.
        SubdivisionLookupListRequired.AddRange(await GetLookupListAsync(_districtsAppService.GetSubdivisionLookupAsync).ConfigureAwait(false));
    }

    public virtual async Task<NoContentResult> OnPostAsync()
    {
        await _districtsAppService.UpdateAsync(Id, ObjectMapper.Map<DistrictUpdateViewModel, DistrictUpdateDto>(District)).ConfigureAwait(false);
        return NoContent();
    }
}




public class DistrictUpdateViewModel : DistrictUpdateDto
{
}
