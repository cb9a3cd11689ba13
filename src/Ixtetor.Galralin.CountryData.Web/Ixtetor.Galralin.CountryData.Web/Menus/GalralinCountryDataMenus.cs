/*
 * Menu item names built at compile time from Prefix, for example Countries becomes
 * GalralinCountryData.Countries; the menu contributor also uses them as permission names.
 */
namespace Ixtetor.Galralin.CountryData.Web.Menus;

public class GalralinCountryDataMenus
{
    public const string Prefix = "GalralinCountryData";
    public const string Countries = Prefix + ".Countries";
    public const string Subdivisions = Prefix + ".Subdivisions";
    public const string Districts = Prefix + ".Districts";
    public const string Subdistricts = Prefix + ".Subdistricts";
}
