/*
 * Wraps the contact-group HTTP API client and turns each response into a simple result. Lists fall
 * back to an empty list, single items fall back to null, and commands return a success flag or
 * code. Only the WhatsApp conversion catches exceptions; every other method lets an exception
 * thrown by the client reach the caller.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class ContactGroupService : IContactGroupService
{
    private readonly IContactGroupApi _api;

    public ContactGroupService(IContactGroupApi api)
    {
        _api = api;
    }

    public async Task<List<ContactGroupDto>> GetGroupsAsync()
    {
        var response = await _api.GetGroupsAsync();
        // A failed request and an account with no groups both yield an empty list, so callers
        // cannot tell them apart.
        return response.IsSuccessStatusCode && response.Content != null ? response.Content : new List<ContactGroupDto>();
    }

    public async Task<ContactGroupDto?> GetGroupAsync(Guid id)
    {
        var response = await _api.GetGroupAsync(id);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<List<ContactDto>?> GetGroupContactsAsync(Guid id)
    {
        var response = await _api.GetGroupContactsAsync(id);
        // Null here means the request failed, which is distinct from an empty list of contacts.
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<ContactGroupDto?> CreateGroupAsync(string name, string? description = null, string? color = null)
    {
        // Only name, description and color come from the caller; the remaining three fields are
        // always sent as false, null and null.
        var dto = new CreateContactGroupDto(name, description, color, false, null, null);
        var response = await _api.CreateGroupAsync(dto);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<bool> UpdateGroupAsync(Guid id, string? name, string? description, string? color)
    {
        var dto = new UpdateContactGroupDto(name, description, color, null, null, null);
        var response = await _api.UpdateGroupAsync(id, dto);
        return response.IsSuccessStatusCode;
    }

    public async Task<bool> DeleteGroupAsync(Guid id)
    {
        var response = await _api.DeleteGroupAsync(id);
        return response.IsSuccessStatusCode;
    }

    public async Task<int> AddContactsToGroupAsync(Guid groupId, List<Guid> contactIds)
    {
        var dto = new AddContactsToGroupDto(contactIds);
        var response = await _api.AddContactsToGroupAsync(groupId, dto);
        // Every successful call returns 0 whatever contactIds holds, so callers can only
        // distinguish success from the -1 failure value.
        return response.IsSuccessStatusCode ? 0 : -1; // Indica éxito sin retornar cifra exacta
    }

    public async Task<bool> RemoveContactFromGroupAsync(Guid groupId, Guid contactId)
    {
        var response = await _api.RemoveContactFromGroupAsync(groupId, contactId);
        return response.IsSuccessStatusCode;
    }

    public async Task<ConvertToWhatsAppResult?> ConvertToWhatsAppGroupAsync(Guid groupId, ConvertToWhatsAppRequest dto)
    {
        try
        {
            var response = await _api.ConvertToWhatsAppGroupAsync(groupId, dto);
            return response.IsSuccessStatusCode ? response.Content : null;
        }
        catch
        {
            // Any exception, such as a transport error, is swallowed and reported as null, the
            // same as an unsuccessful status.
            return null;
        }
    }
}
