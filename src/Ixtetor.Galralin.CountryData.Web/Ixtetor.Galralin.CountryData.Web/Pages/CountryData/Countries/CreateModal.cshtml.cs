/*
 * Concrete create-country modal model; all binding and saving live in CreateModalModelBase.
 */
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries;

public class CreateModalModel : CreateModalModelBase
{
    public CreateModalModel(ICountriesAppService countriesAppService)
        : base(countriesAppService)
    {
    }
}
