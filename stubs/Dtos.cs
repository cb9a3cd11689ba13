// Stand-in for the Ixtetor.Galralin framework: the base types of list requests and results.
namespace Ixtetor.Galralin.Application.Dtos;

public class LimitedResultRequestDto
{
    public const int MaxMaxResultCount = 1000;

    public int MaxResultCount { get; set; } = MaxMaxResultCount;
}

public class PagedResultRequestDto : LimitedResultRequestDto
{
    public int SkipCount { get; set; }
}

public class PagedResultDto<T>(long totalCount, IReadOnlyList<T> items)
{
    public long TotalCount { get; } = totalCount;
    public IReadOnlyList<T> Items { get; } = items;
}
