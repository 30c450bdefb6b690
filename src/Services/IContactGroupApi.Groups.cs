/*
 * Adds to IContactGroupApi the Refit calls for contact groups. Each method maps to one HTTP verb
 * and a path under /api/v1/contactgroups, with the Guid filling {id} and any [Body] argument sent
 * as the JSON request body. Every result comes wrapped in Refit's ApiResponse, so a failed status
 * code is reported in the response rather than thrown.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public partial interface IContactGroupApi
{
    [Get("/api/v1/contactgroups")]
    Task<ApiResponse<List<ContactGroupDto>>> GetGroupsAsync();

    [Get("/api/v1/contactgroups/{id}")]
    Task<ApiResponse<ContactGroupDto>> GetGroupAsync(Guid id);

    [Get("/api/v1/contactgroups/{id}/contacts")]
    Task<ApiResponse<List<ContactDto>>> GetGroupContactsAsync(Guid id);

    [Post("/api/v1/contactgroups")]
    Task<ApiResponse<ContactGroupDto>> CreateGroupAsync([Body] CreateContactGroupDto dto);

    [Put("/api/v1/contactgroups/{id}")]
    Task<ApiResponse<ContactGroupDto>> UpdateGroupAsync(Guid id, [Body] UpdateContactGroupDto dto);

    [Delete("/api/v1/contactgroups/{id}")]
    Task<ApiResponse<object>> DeleteGroupAsync(Guid id);

    [Post("/api/v1/contactgroups/{id}/contacts")]
    Task<ApiResponse<object>> AddContactsToGroupAsync(Guid id, [Body] AddContactsToGroupDto dto);

    [Post("/api/v1/contactgroups/{id}/convert-to-whatsapp")]
    Task<ApiResponse<ConvertToWhatsAppResult>> ConvertToWhatsAppGroupAsync(Guid id, [Body] ConvertToWhatsAppRequest dto);
}
