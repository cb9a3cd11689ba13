/*
 * Holds only the permission group name, as a compile-time constant.
 */
namespace Ixtetor.Galralin.CountryData.Permissions;

public static class CountryDataPermissions
{
    public const string GroupName = "GalralinCountryData";
}
