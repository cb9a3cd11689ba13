/*
 * Country entity with its create, update and read DTOs and its list filters.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixtetor.Galralin.CountryData.Countries;

public class Country : CountryDataEntity
{
    public ushort NumericCode { get; set; }
    public string Iso2Code { get; set; }
    public string FipsCode { get; set; }
    public string CurrencyCode { get; set; }
    public string PhoneCode { get; set; }
}

/// <summary>
/// Code and Name carry Required, which the base service checks before saving; the other codes may
/// be null.
/// </summary>
public class CountryCreateDto
{
    public ushort NumericCode { get; set; }
    [Required]
    public string Code { get; set; }
    [Required]
    public string Name { get; set; }
    public string Iso2Code { get; set; }
    public string FipsCode { get; set; }
    public string CurrencyCode { get; set; }
    public string PhoneCode { get; set; }
}

/// <summary>
/// Adds nothing, so an update carries the same fields as a create.
/// </summary>
public class CountryUpdateDto : CountryCreateDto;

/// <summary>
/// Also serves as the list row, so lists and exports use it directly.
/// </summary>
public class CountryDto : CountryCreateDto
{
    public Guid Id { get; set; }
}

public class GetCountriesInput : GetCountryDataInput
{
    /// <summary>
    /// ushort matches the entity's NumericCode, so the bounds range from 0 to 65535.
    /// </summary>
    public ushort? NumericCodeFilterMin { get; set; }
    public ushort? NumericCodeFilterMax { get; set; }
    public string Iso2CodeFilter { get; set; }
    public string FipsCodeFilter { get; set; }
    public string CurrencyCodeFilter { get; set; }
    public string PhoneCodeFilter { get; set; }
}
