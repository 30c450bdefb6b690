/*
 * Declares a Refit client for the human-handoff endpoints, with two parallel route sets: general
 * handoffs and system-support handoffs. Each set lists handoffs, hiding resumed ones unless
 * includeResumed is true, and claims or resumes one by Guid while posting a
 * HumanHandoffControlRequest as the body. Results come back wrapped in ApiResponse, so callers
 * check success rather than rely on exceptions.
 */
using System.Net.Http.Json;
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services
{
    public interface IHumanHandoffApi
    {
        [Get("/api/v1/human-handoffs")]
        Task<ApiResponse<List<HumanHandoffResponse>>> ListAsync([Query] bool includeResumed = false);

        [Get("/api/v1/human-handoffs/system-support")]
        Task<ApiResponse<List<HumanHandoffResponse>>> ListSupportAsync([Query] bool includeResumed = false);

        /// <summary>
        /// These support routes mirror the general claim and resume routes below; Refit fills {id}
        /// from the parameter of the same name.
        /// </summary>
        [Post("/api/v1/human-handoffs/system-support/{id}/claim")]
        Task<ApiResponse<HumanHandoffResponse>> ClaimSupportAsync(Guid id, HumanHandoffControlRequest request);

        [Post("/api/v1/human-handoffs/system-support/{id}/resume")]
        Task<ApiResponse<HumanHandoffResponse>> ResumeSupportAsync(Guid id, HumanHandoffControlRequest request);

        [Post("/api/v1/human-handoffs/{id}/claim")]
        Task<ApiResponse<HumanHandoffResponse>> ClaimAsync(Guid id, HumanHandoffControlRequest request);

        [Post("/api/v1/human-handoffs/{id}/resume")]
        Task<ApiResponse<HumanHandoffResponse>> ResumeAsync(Guid id, HumanHandoffControlRequest request);
    }
}
