using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.RazorPages;
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries;

public abstract class IndexModelBase : GalralinPageModel
{
    protected ICountriesAppService _countriesAppService;
    
    public ushort? NumericCodeFilterMin { get; set; }
	
	public ushort? NumericCodeFilterMax { get; set; }
	public string CodeFilter { get; set; }

	public string NameFilter { get; set; }

	public string Iso2CodeFilter { get; set; }

	public string FipsCodeFilter { get; set; }

	public string CurrencyCodeFilter { get; set; }

	public string PhoneCodeFilter { get; set; }

    public IndexModelBase(ICountriesAppService countriesAppService)
    {
        _countriesAppService = countriesAppService;
    }

    public virtual async Task OnGetAsync()
    {

        await Task.CompletedTask.ConfigureAwait(false);
    }
}
