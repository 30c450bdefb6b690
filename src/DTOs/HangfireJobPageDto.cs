/*
 * One page of Hangfire jobs plus the total job count used for paging.
 */
namespace SendMessageManagerFrontend.DTOs;

public record HangfireJobPageDto
{
    public List<HangfireJobDto> Jobs { get; init; } = new();
    public long TotalCount { get; init; }
}
