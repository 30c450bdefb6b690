namespace SendMessageManagerFrontend.Services;

/// <summary>
/// A sending batch as the batch monitor shows it; Status and BehaviorType carry the names of
/// BatchStatus and BatchBehaviorType.
/// </summary>
public record BatchDto(
    Guid Id,
    string Status,
    string BehaviorType,
    double PercentComplete,
    int SentCount,
    int FailedCount,
    int ProcessedCount,
    int TotalRecipients,
    DateTime? NextBatchAt);

public record BatchProgressDto(Guid BatchId);

public record BatchChunkDto(Guid BatchId);
