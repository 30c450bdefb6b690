/*
 * Carries one page of items with the total count and paging position.
 */
namespace SendMessageManagerFrontend.DTOs;

public record PagedResultDto<T>(List<T> Items, int TotalCount, int Page, int PageSize);
