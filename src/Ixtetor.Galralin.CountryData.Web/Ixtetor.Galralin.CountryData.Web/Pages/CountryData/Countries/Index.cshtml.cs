/*
 * Holds the countries index page's filter inputs as properties bound from the query string on GET
 * requests and from posted forms, so they are filled before any page handler runs.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Countries
{
    public partial class IndexModel
    {
        /// <summary>
        /// Nullable, so an omitted bound stays null; ushort restricts accepted values to 0 through
        /// 65535.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public ushort? NumericCodeFilterMin { get; set; }

        [BindProperty(SupportsGet = true)]
        public ushort? NumericCodeFilterMax { get; set; }


        /// <summary>
        /// String filters remain null when their parameter is absent.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public string CodeFilter { get; set; }
        
        [BindProperty(SupportsGet = true)]
        public string NameFilter { get; set; }
        
        [BindProperty(SupportsGet = true)]
        public string Iso2CodeFilter { get; set; }
        
        [BindProperty(SupportsGet = true)]
        public string FipsCodeFilter { get; set; }
        
        [BindProperty(SupportsGet = true)]
        public string CurrencyCodeFilter { get; set; }
        
        [BindProperty(SupportsGet = true)]
        public string PhoneCodeFilter { get; set; }
    }
}
