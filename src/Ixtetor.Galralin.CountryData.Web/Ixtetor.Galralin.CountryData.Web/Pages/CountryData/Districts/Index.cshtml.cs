/*
 * Concrete districts list page model; it only passes the districts service to IndexModelBase.
 */
using Ixtetor.Galralin.CountryData.Districts;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Districts;

public class IndexModel : IndexModelBase
{
    public IndexModel(IDistrictsAppService districtsAppService)
        : base(districtsAppService)
    {
    }
}
