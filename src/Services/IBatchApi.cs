/*
 * Refit client for batch jobs under /api/batches, without the v1 prefix the other clients use.
 */
using Refit;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Refit interface for batch API
/// </summary>
public interface IBatchApi
{
    /// <summary>
    /// These methods return the DTOs or a bare Task directly instead of an ApiResponse wrapper, so
    /// Refit throws an ApiException on a non-success status rather than returning it.
    /// </summary>
    [Get("/api/batches/{id}")]
    Task<BatchDto> GetBatch(Guid id);

    [Get("/api/batches")]
    Task<List<BatchDto>> GetBatches([Query] BatchStatus? status = null, [Query] int limit = 50);

    [Get("/api/batches/{id}/progress")]
    Task<BatchProgressDto> GetProgress(Guid id);

    [Get("/api/batches/{id}/chunks")]
    Task<List<BatchChunkDto>> GetChunks(Guid id);

    [Post("/api/batches/{id}/start")]
    Task Start(Guid id);

    [Post("/api/batches/{id}/pause")]
    Task Pause(Guid id);

    [Post("/api/batches/{id}/resume")]
    Task ResumeBatch(Guid id);

    [Post("/api/batches/{id}/cancel")]
    Task Cancel(Guid id);

    [Get("/api/batches/active")]
    Task<List<BatchDto>> GetActiveBatches();
}
