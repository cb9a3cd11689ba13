/*
 * Page model behind the create-country modal: the form posts into the bound Country property,
 * which is mapped to a create DTO and sent to the countries service.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries;

public abstract class CreateModalModelBase : CountryDataPageModel
{
    protected ICountriesAppService _countriesAppService;
    
    [BindProperty]
    public CountryCreateViewModel Country { get; set; }
    
    public CreateModalModelBase(ICountriesAppService countriesAppService)
    {
        _countriesAppService = countriesAppService;
        Country = new CountryCreateViewModel();
    }

    public virtual async Task OnGetAsync()
    {
        Country = new CountryCreateViewModel();

        await Task.CompletedTask.ConfigureAwait(false);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // The view model is mapped to a separate DTO even though it inherits the DTO, and a
        // successful create returns 204 with no body.
        await _countriesAppService.CreateAsync(ObjectMapper.Map<CountryCreateViewModel, CountryCreateDto>(Country)).ConfigureAwait(false);
        return NoContent();
    }
}




public class CountryCreateViewModel : CountryCreateDto
{
}
