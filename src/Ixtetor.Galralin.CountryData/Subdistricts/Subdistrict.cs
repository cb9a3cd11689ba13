/*
 * Subdistrict entity, which points to its district by DistrictId alone, with its create, update
 * and read DTOs and its list filters.
 */
using System.ComponentModel.DataAnnotations;
using Ixtetor.Galralin.CountryData.Districts;

namespace Ixtetor.Galralin.CountryData.Subdistricts;

public class Subdistrict : CountryDataEntity
{
    public uint NumericCode { get; set; }
    public Guid DistrictId { get; set; }
}

/// <summary>
/// Code and Name carry Required, which the base service checks before saving.
/// </summary>
public class SubdistrictCreateDto
{
    public uint NumericCode { get; set; }
    [Required]
    public string Code { get; set; }
    [Required]
    public string Name { get; set; }
    public Guid DistrictId { get; set; }
}

public class SubdistrictUpdateDto : SubdistrictCreateDto;

public class SubdistrictDto : SubdistrictCreateDto
{
    public Guid Id { get; set; }
}

/// <summary>
/// A joined row pairing the subdistrict with the district its DistrictId names.
/// </summary>
public class SubdistrictWithNavigationPropertiesDto
{
    public SubdistrictDto Subdistrict { get; set; }
    public DistrictDto District { get; set; }
}

public class GetSubdistrictsInput : GetCountryDataInput
{
    public uint? NumericCodeFilterMin { get; set; }
    public uint? NumericCodeFilterMax { get; set; }
    /// <summary>
    /// Null means any district; a value keeps only subdistricts with exactly that Id.
    /// </summary>
    public Guid? DistrictIdFilter { get; set; }
}
