/*
 * Id, Code and Name are shared by all four entities; Code and Name are required.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixtetor.Galralin.CountryData;

public abstract class CountryDataEntity
{
    public Guid Id { get; set; }
    [Required]
    public string Code { get; set; }
    [Required]
    public string Name { get; set; }
}
