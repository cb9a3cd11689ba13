/*
 * Passes the injected countries service to the base constructor, which keeps it for the page.
 */
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries;

public partial class IndexModel : IndexModelBase
{
    public IndexModel(ICountriesAppService countriesAppService)
        : base(countriesAppService)
    {
    }
}
