/*
 * Abstract base for the countries index page model that stores the injected countries service for
 * the derived page model to use.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.RazorPages;
using Ixtetor.Galralin.CountryData.Countries;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries;

public abstract class IndexModelBase : GalralinPageModel
{
    protected ICountriesAppService _countriesAppService;
    
    public IndexModelBase(ICountriesAppService countriesAppService)
    {
        _countriesAppService = countriesAppService;
    }

    /// <summary>
    /// Completes at once without doing any work, so a GET request loads no data here.
    /// </summary>
    public virtual async Task OnGetAsync()
    {

        await Task.CompletedTask.ConfigureAwait(false);
    }
}
