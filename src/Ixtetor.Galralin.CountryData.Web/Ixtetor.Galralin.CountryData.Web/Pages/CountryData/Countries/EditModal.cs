/*
 * Page model behind the edit-country modal. Id also binds on GET, so OnGetAsync can load the
 * country and map it into Country for the form. The hidden Id field carries the value back, and
 * OnPostAsync sends Id with the mapped update DTO to the service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries;

public abstract class EditModalModelBase : CountryDataPageModel
{
    #pragma warning disable CS8618

    protected ICountriesAppService _countriesAppService;
    
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public CountryUpdateViewModel Country { get; set; }
    
    public EditModalModelBase(ICountriesAppService countriesAppService)
    {
        _countriesAppService = countriesAppService;

        Country = new CountryUpdateViewModel();
    }

    public virtual async Task OnGetAsync()
    {
        var countryDto = await _countriesAppService.GetAsync(Id).ConfigureAwait(false);
        Country = ObjectMapper.Map<CountryDto, CountryUpdateViewModel>(countryDto);
    }

    public virtual async Task<NoContentResult> OnPostAsync()
    {
        await _countriesAppService.UpdateAsync(Id, ObjectMapper.Map<CountryUpdateViewModel, CountryUpdateDto>(Country)).ConfigureAwait(false);
        // Returns 204 with no body, so the modal gets no updated country back.
        return NoContent();
    }
}




public class CountryUpdateViewModel : CountryUpdateDto
{
}
