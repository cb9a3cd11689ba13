/*
 * Adds a country data section to the main navigation menu and hangs four child links under it.
 * ConfigureMenuAsync first builds the parent item with a globe icon and adds it to the menu's
 * top-level items. It then passes that same item to four helpers, and each helper attaches one
 * link with its own localized label, URL and permission. Each child link uses its menu name
 * constant as its required permission name as well.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using Ixtetor.Galralin.CountryData.Localization;
using Ixtetor.Galralin.UI.Navigation;

namespace Ixtetor.Galralin.CountryData.Web.Menus;

public class GalralinCountryDataMenuContributor : IMenuContributor
{
    public async Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        // Any other menu is left unchanged, so the section appears only in the menu named Main.
        if (context.Menu.Name != "Main")
        {
            return;
        }

        // The parent must be created first because each helper below attaches its link to it; the
        // links appear in call order: Countries, Subdivisions, Districts, Subdistricts.
        var parentMenu = AddModuleMenuItem(context);
        AddMenuItemCountries(context, parentMenu);
        AddMenuItemSubdivisions(context, parentMenu);
        AddMenuItemDistricts(context, parentMenu);
        AddMenuItemSubdistricts(context, parentMenu);
    }

    private static ApplicationMenuItem AddModuleMenuItem(MenuConfigurationContext context)
    {
        var localizer = context
            .GetLocalizer<GalralinCountryDataResource>();

        var countryDataMenuItem = new ApplicationMenuItem(
            GalralinCountryDataMenus.Prefix,
            localizer["Menu:GalralinCountryData"],
            icon: "fa fa-globe"
        );

        // Only the parent goes into the top-level items; the four links reach the menu through it.
        context.Menu.Items.AddIfNotContains(countryDataMenuItem);

        return countryDataMenuItem;
    }

    private static void AddMenuItemCountries(MenuConfigurationContext context, ApplicationMenuItem parentMenu)
    {
        // The permission name is the same constant as the item name, so the permission that guards
        // this link is named GalralinCountryData.Countries.
        parentMenu.AddItem(new ApplicationMenuItem(
            GalralinCountryDataMenus.Countries,
            context.GetLocalizer<GalralinCountryDataResource>()["Menu:Countries"],
            url: "/CountryData/Countries",
            icon: "fa fa-file-alt", requiredPermissionName: GalralinCountryDataMenus.Countries
        ));
    }

    private static void AddMenuItemSubdivisions(MenuConfigurationContext context, ApplicationMenuItem parentMenu)
    {
        parentMenu.AddItem(new ApplicationMenuItem(
            GalralinCountryDataMenus.Subdivisions,
            context.GetLocalizer<GalralinCountryDataResource>()["Menu:Subdivisions"],
            url: "/CountryData/Subdivisions",
            icon: "fa fa-file-alt", requiredPermissionName: GalralinCountryDataMenus.Subdivisions
        ));
    }

    private static void AddMenuItemDistricts(MenuConfigurationContext context, ApplicationMenuItem parentMenu)
    {
        parentMenu.AddItem(new ApplicationMenuItem(
            GalralinCountryDataMenus.Districts,
            context.GetLocalizer<GalralinCountryDataResource>()["Menu:Districts"],
            url: "/CountryData/Districts",
            icon: "fa fa-file-alt", requiredPermissionName: GalralinCountryDataMenus.Districts
        ));
    }

    private static void AddMenuItemSubdistricts(MenuConfigurationContext context, ApplicationMenuItem parentMenu)
    {
        parentMenu.AddItem(new ApplicationMenuItem(
            GalralinCountryDataMenus.Subdistricts,
            context.GetLocalizer<GalralinCountryDataResource>()["Menu:Subdistricts"],
            url: "/CountryData/Subdistricts",
            icon: "fa fa-file-alt", requiredPermissionName: GalralinCountryDataMenus.Subdistricts
        ));
    }
}
