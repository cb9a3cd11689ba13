/*
 * Concrete edit-district modal model; it hands the service to EditModalModelBase, which loads the
 * district, fills the subdivision list and saves.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Ixtetor.Galralin.CountryData.Districts;
using Ixtetor.Galralin.CountryData.Shared;
using Ixtetor.Galralin.Application.Dtos;

namespace Ixtetor.Galralin.CountryData.Web.Pages.CountryData.Districts;

public class EditModalModel : EditModalModelBase
{
    public EditModalModel(IDistrictsAppService districtsAppService)
        : base(districtsAppService)
    {
    }
}
