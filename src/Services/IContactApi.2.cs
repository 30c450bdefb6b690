/*
 * Refit client for contacts: filtered and paged listing, single and bulk creation, CSV and
 * WhatsApp imports, updates, single and bulk deletion, reactivation, tags and the orientation
 * lookup list.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IContactApi
{
    [Get("/api/v1/contacts")]
    Task<ApiResponse<ContactListResponse>> GetContactsAsync(
        [Query] string? search = null,
        [Query] string? tag = null,
        [Query] bool? isActive = null,
        [Query] int page = 1,
        [Query] int pageSize = 50,
        [Query] string? cursor = null,
        [Query] string? sortBy = null,
        [Query] string? sortDirection = null);

    [Get("/api/v1/contacts/{id}")]
    Task<ApiResponse<ContactDto>> GetContactAsync(Guid id);

    [Post("/api/v1/contacts")]
    Task<ApiResponse<ContactDto>> CreateContactAsync([Body] CreateContactDto dto);

    [Post("/api/v1/contacts/bulk")]
    Task<ApiResponse<BulkImportResult>> CreateContactsBulkAsync([Body] ImportContactsDto dto);

    [Post("/api/v1/contacts/import-csv")]
    [Multipart]
    Task<ApiResponse<CsvImportResult>> ImportCsvAsync(
        [AliasAs("file")] StreamPart file,
        [AliasAs("hasHeader")] bool hasHeader);

    [Post("/api/v1/contacts/import-from-whatsapp")]
    Task<ApiResponse<BulkImportResult>> ImportFromWhatsAppAsync();

    [Put("/api/v1/contacts/{id}")]
    Task<ApiResponse<ContactDto>> UpdateContactAsync(Guid id, [Body] UpdateContactDto dto);

    [Delete("/api/v1/contacts/{id}")]
    Task<ApiResponse<object>> DeleteContactAsync(Guid id);

    [Delete("/api/v1/contacts/bulk")]
    Task<ApiResponse<BulkDeleteResult>> DeleteContactsBulkAsync([Body] List<Guid> ids);

    [Post("/api/v1/contacts/{id}/reactivate")]
    Task<ApiResponse<ContactDto>> ReactivateContactAsync(Guid id);

    [Get("/api/v1/contacts/tags")]
    Task<ApiResponse<List<string>>> GetTagsAsync();

    [Get("/api/v1/sexual-orientations")]
    Task<ApiResponse<List<SexualOrientationDto>>> GetSexualOrientationsAsync();
}
