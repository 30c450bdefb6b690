/*
 * Declares response records for a proxy reassignment result and for one instance's queued, pending
 * and recently sent message counts.
 */
using Refit;

namespace SendMessageManagerFrontend.Services;

public record ReassignProxyResponseDto(string Message, string OldProxy, string NewProxy);

public record InstanceActiveMessageCountDto(
    string InstanceName,
    int Queued,
    int Pending,
    int SentLastTwoMinutes,
    int TotalActive
);
