/*
 * Id and name pairs for dropdowns; the request type inherits the result-count cap.
 */
using Ixtetor.Galralin.Application.Dtos;

namespace Ixtetor.Galralin.CountryData.Shared;

public class LookupDto<TKey>
{
    public TKey Id { get; set; }
    public string DisplayName { get; set; }
}

public class LookupRequestDto : PagedResultRequestDto;
