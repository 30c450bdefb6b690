/*
 * Declares contact-group operations with plain results instead of Refit responses: lists, nullable
 * groups, contacts and conversion results, booleans for success, and an int from adding contacts.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IContactGroupService
{
    Task<List<ContactGroupDto>> GetGroupsAsync();
    Task<ContactGroupDto?> GetGroupAsync(Guid id);
    Task<List<ContactDto>?> GetGroupContactsAsync(Guid id);
    /// <summary>
    /// Only the name is required; description and color default to null when left out.
    /// </summary>
    Task<ContactGroupDto?> CreateGroupAsync(string name, string? description = null, string? color = null);
    Task<bool> UpdateGroupAsync(Guid id, string? name, string? description, string? color);
    Task<bool> DeleteGroupAsync(Guid id);
    Task<int> AddContactsToGroupAsync(Guid groupId, List<Guid> contactIds);
    Task<bool> RemoveContactFromGroupAsync(Guid groupId, Guid contactId);
    Task<ConvertToWhatsAppResult?> ConvertToWhatsAppGroupAsync(Guid groupId, ConvertToWhatsAppRequest dto);
}
