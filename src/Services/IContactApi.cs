/*
 * Declares the contact endpoints that Refit turns into HTTP requests under /api/v1, each returned
 * as an ApiResponse holding the deserialized body. Placeholders such as {id} are filled from the
 * matching Guid argument, [Body] arguments are serialized as request content, and [Query]
 * arguments become query-string pairs.
 */
namespace SendMessageManagerFrontend.Services;
using Refit;

public interface IContactApi
{
    [Get("/api/v1/contacts/tags")]
    System.Threading.Tasks.Task<ApiResponse<System.Collections.Generic.List<string>>> GetTagsAsync();
    /// <summary>
    /// The Guid list is sent as the serialized body of the DELETE request, not in the URL.
    /// </summary>
    [Delete("/api/v1/contacts/bulk")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.Services.BulkDeleteResult>> DeleteContactsBulkAsync([global::Refit.Body] global::System.Collections.Generic.List<global::System.Guid> ids);
    /// <summary>
    /// A null search, tag, isActive, cursor, sortBy or sortDirection is left out of the query
    /// string, but page and pageSize are always sent, so with every filter null the query is just
    /// page=1&amp;pageSize=20 for page 1 and size 20.
    /// </summary>
    [Get("/api/v1/contacts")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.Services.ContactListResponse>> GetContactsAsync([global::Refit.Query] string? search, [global::Refit.Query] string? tag, [global::Refit.Query] bool? isActive, [global::Refit.Query] int page, [global::Refit.Query] int pageSize, [global::Refit.Query] string? cursor, [global::Refit.Query] string? sortBy, [global::Refit.Query] string? sortDirection);
    [Get("/api/v1/contacts/{id}")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.DTOs.ContactDto>> GetContactAsync(global::System.Guid id);
    [Post("/api/v1/contacts")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.DTOs.ContactDto>> CreateContactAsync([global::Refit.Body] SendMessageManagerFrontend.DTOs.CreateContactDto dto);
    [Put("/api/v1/contacts/{id}")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.DTOs.ContactDto>> UpdateContactAsync(global::System.Guid id, [global::Refit.Body] SendMessageManagerFrontend.DTOs.UpdateContactDto dto);
    /// <summary>
    /// This uses the same path as DeleteContactsBulkAsync, and only the HTTP verb separates the two
    /// calls.
    /// </summary>
    [Post("/api/v1/contacts/bulk")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.Services.BulkImportResult>> CreateContactsBulkAsync([global::Refit.Body] SendMessageManagerFrontend.DTOs.ImportContactsDto dto);
    [Post("/api/v1/contacts/import-from-whatsapp")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.Services.BulkImportResult>> ImportFromWhatsAppAsync();
    [Get("/api/v1/sexual-orientations")]
    System.Threading.Tasks.Task<ApiResponse<System.Collections.Generic.List<SendMessageManagerFrontend.DTOs.SexualOrientationDto>>> GetSexualOrientationsAsync();
    /// <summary>
    /// The request is sent as multipart form data. A null file adds no file part, a file with no
    /// name falls back to "file", and hasHeader is always sent as its own part.
    /// </summary>
    [global::Refit.Multipart]
    [Post("/api/v1/contacts/import-csv")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.Services.CsvImportResult>> ImportCsvAsync([global::Refit.AliasAs("file")] global::Refit.StreamPart file, [global::Refit.AliasAs("hasHeader")] bool hasHeader);
    [Post("/api/v1/contacts/{id}/reactivate")]
    System.Threading.Tasks.Task<ApiResponse<SendMessageManagerFrontend.DTOs.ContactDto>> ReactivateContactAsync(global::System.Guid id);
}
