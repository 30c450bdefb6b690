/*
 * Wraps the contact HTTP API client with the same pattern: list lookups degrade to empty
 * collections, item lookups to null, and commands to a success flag. GetContactsAsync is a thin
 * view over GetContactsPageAsync that leaves out the cursor and sort options. The two import
 * methods catch every exception and return null, while the rest let client exceptions propagate.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class ContactService : IContactService
{
    private readonly IContactApi _contactApi;

    public ContactService(IContactApi contactApi)
    {
        _contactApi = contactApi;
    }

    public async Task<(List<ContactDto> contacts, long totalCount)> GetContactsAsync(string? search = null, string? tag = null, int page = 1, int pageSize = 50)
    {
        // Cursor and sort are left null. A failed request comes back as an empty list with a total
        // of 0, the same as a search with no matches.
        var result = await GetContactsPageAsync(search, tag, page, pageSize, null, null, null);
        if (result != null)
            return (result.Contacts, result.TotalCount);
        return (new List<ContactDto>(), 0);
    }

    public async Task<ContactListResponse?> GetContactsPageAsync(string? search = null, string? tag = null, int page = 1, int pageSize = 50, string? cursor = null, string? sortBy = null, string? sortDirection = null)
    {
        // The third argument of the client call is always null; search, tag, paging and sort
        // values are passed through as given.
        var response = await _contactApi.GetContactsAsync(search, tag, null, page, pageSize, cursor, sortBy, sortDirection);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

        public async Task<ContactDto?> CreateContactAsync(CreateContactDto dto)
    {
        var response = await _contactApi.CreateContactAsync(dto);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<ContactDto?> UpdateContactAsync(Guid id, UpdateContactDto dto)
    {
        var response = await _contactApi.UpdateContactAsync(id, dto);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<List<string>> GetTagsAsync()
    {
        var response = await _contactApi.GetTagsAsync();
        return response.IsSuccessStatusCode && response.Content != null ? response.Content : new List<string>();
    }

    public async Task<BulkImportResult?> ImportFromWhatsAppAsync()
    {
        try
        {
            var response = await _contactApi.ImportFromWhatsAppAsync();
            // A successful status with no body is treated the same as a failure.
            return response.IsSuccessStatusCode && response.Content != null ? response.Content : null;
        }
        catch
        {
            return null;
        }
    }

    public async Task<CsvImportResult?> ImportFromCsvAsync(Stream fileStream, string fileName, bool hasHeader = false)
    {
        try
        {
            // The stream is sent as a part named by fileName with content type text/csv. It is not
            // disposed here, so the caller keeps ownership and must keep it readable until the
            // call completes.
            var streamPart = new StreamPart(fileStream, fileName, "text/csv");
            var response = await _contactApi.ImportCsvAsync(streamPart, hasHeader);
            if (response.IsSuccessStatusCode && response.Content != null)
            {
                return response.Content;
            }
            return null;
        }
        catch
        {
            // Any exception, including one raised while reading the stream, becomes null and
            // cannot be distinguished from a rejected upload.
            return null;
        }
    }

    public async Task<bool> DeleteContactAsync(Guid id)
    {
        var response = await _contactApi.DeleteContactAsync(id);
        return response.IsSuccessStatusCode;
    }

    public async Task<bool> DeleteContactsBulkAsync(List<Guid> ids)
    {
        // All ids travel in one request, so the result is a single flag for the whole batch with
        // no per-id outcome.
        var response = await _contactApi.DeleteContactsBulkAsync(ids);
        return response.IsSuccessStatusCode;
    }

    public async Task<bool> ReactivateContactAsync(Guid id)
    {
        var response = await _contactApi.ReactivateContactAsync(id);
        return response.IsSuccessStatusCode;
    }

    public async Task<List<SexualOrientationDto>> GetSexualOrientationsAsync()
    {
        var response = await _contactApi.GetSexualOrientationsAsync();
        // Uses the same empty-list fallback as the tag lookup, so a failure looks like an empty
        // catalogue.
        return response.IsSuccessStatusCode && response.Content != null ? response.Content : new List<SexualOrientationDto>();
    }
}
