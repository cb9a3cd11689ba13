/*
 * Has no members, so it holds no state and no behavior.
 */
namespace Ixtetor.Galralin.CountryData.Localization;

public class GalralinCountryDataResource
{
}
