/*
 * Declares contact operations on plain results, with two ways to list. GetContactsAsync gives one
 * page with its total count as a tuple, while GetContactsPageAsync also takes a cursor and sort
 * fields and returns a nullable ContactListResponse.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IContactService
{
    Task<(List<ContactDto> contacts, long totalCount)> GetContactsAsync(string? search = null, string? tag = null, int page = 1, int pageSize = 50);
    /// <summary>
    /// Page 1 of 50 is the default here too; cursor, sortBy and sortDirection are free strings that
    /// default to null.
    /// </summary>
    Task<ContactListResponse?> GetContactsPageAsync(string? search = null, string? tag = null, int page = 1, int pageSize = 50, string? cursor = null, string? sortBy = null, string? sortDirection = null);
    Task<ContactDto?> CreateContactAsync(CreateContactDto dto);
    Task<ContactDto?> UpdateContactAsync(Guid id, UpdateContactDto dto);
    Task<List<string>> GetTagsAsync();
    Task<BulkImportResult?> ImportFromWhatsAppAsync();
    /// <summary>
    /// The caller hands over the open stream with its file name, and hasHeader defaults to false.
    /// </summary>
    Task<CsvImportResult?> ImportFromCsvAsync(Stream fileStream, string fileName, bool hasHeader = false);
    Task<bool> DeleteContactAsync(Guid id);
    Task<bool> DeleteContactsBulkAsync(List<Guid> ids);
    Task<bool> ReactivateContactAsync(Guid id);
    Task<List<SexualOrientationDto>> GetSexualOrientationsAsync();
}

/// <summary>Counts of an import from the WhatsApp address book.</summary>
public record BulkImportResult(int Created, int Updated, int ImportedWithoutVisiblePhone);
