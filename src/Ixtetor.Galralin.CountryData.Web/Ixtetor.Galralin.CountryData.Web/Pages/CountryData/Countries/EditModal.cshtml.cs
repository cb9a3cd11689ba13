/*
 * Concrete edit-country modal model; loading and updating happen in EditModalModelBase.
 */
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries;

public class EditModalModel : EditModalModelBase
{
    public EditModalModel(ICountriesAppService countriesAppService)
        : base(countriesAppService)
    {
    }
}
