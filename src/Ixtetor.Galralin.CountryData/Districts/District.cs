/*
 * District entity, which points to its subdivision by SubdivisionId alone, with its create, update
 * and read DTOs and its list filters.
 */
using System.ComponentModel.DataAnnotations;
using Ixtetor.Galralin.CountryData.Subdivisions;

namespace Ixtetor.Galralin.CountryData.Districts;

public class District : CountryDataEntity
{
    public uint NumericCode { get; set; }
    public Guid SubdivisionId { get; set; }
}

/// <summary>
/// Code and Name carry Required, which the base service checks before saving.
/// </summary>
public class DistrictCreateDto
{
    public uint NumericCode { get; set; }
    [Required]
    public string Code { get; set; }
    [Required]
    public string Name { get; set; }
    public Guid SubdivisionId { get; set; }
}

public class DistrictUpdateDto : DistrictCreateDto;

public class DistrictDto : DistrictCreateDto
{
    public Guid Id { get; set; }
}

/// <summary>
/// A joined row: the district plus the subdivision its SubdivisionId names.
/// </summary>
public class DistrictWithNavigationPropertiesDto
{
    public DistrictDto District { get; set; }
    public SubdivisionDto Subdivision { get; set; }
}

public class GetDistrictsInput : GetCountryDataInput
{
    public uint? NumericCodeFilterMin { get; set; }
    public uint? NumericCodeFilterMax { get; set; }
    /// <summary>
    /// Null means any subdivision; a value keeps only districts with exactly that Id.
    /// </summary>
    public Guid? SubdivisionIdFilter { get; set; }
}
