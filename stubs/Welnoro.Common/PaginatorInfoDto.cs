// Stand-in for the maker's Welnoro.Common packages, which no registry serves.
namespace Welnoro.Common.Contracts;

/// <summary>
/// Paging information of a list answer.
/// </summary>
/// <param name="PageNumber">The page number, from 1.</param>
/// <param name="PageSize">The page size.</param>
/// <param name="TotalCount">The count of all items before paging.</param>
public record PaginatorInfoDto(int PageNumber, int PageSize, int TotalCount);
