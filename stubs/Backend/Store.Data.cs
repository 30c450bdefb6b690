// Stands in for the app's server: the data that several areas share (contacts, groups, schedules,
// messages). Each area's endpoints keep it up to date and call Changed for the user it touched.
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public partial class Store
{
    public List<Owned<ContactDto>> Contacts { get; } = new();
    public List<Owned<ContactGroupDto>> ContactGroups { get; } = new();
    /// <summary>Contact-group memberships.</summary>
    public List<(Guid GroupId, Guid ContactId)> GroupMembers { get; } = new();
    public List<Owned<WhatsAppGroupDto>> WhatsAppGroups { get; } = new();
    /// <summary>Phone numbers of each WhatsApp group's participants, by group id.</summary>
    public Dictionary<Guid, List<string>> WhatsAppGroupParticipants { get; } = new();
    public List<Owned<ScheduleDto>> Schedules { get; } = new();
    public List<StoredMessage> Messages { get; } = new();

    /// <summary>Raised after a user's data changed, so that live figures can be pushed.</summary>
    public event Action<Guid>? UserDataChanged;

    public void Changed(Guid userId) => UserDataChanged?.Invoke(userId);
}

/// <summary>A stored item and the user it belongs to.</summary>
public sealed class Owned<T>(Guid userId, T item)
{
    public Guid UserId { get; } = userId;
    public T Item { get; set; } = item;
}

public sealed class StoredMessage(Guid userId, MessageDto item)
{
    public Guid UserId { get; } = userId;
    public MessageDto Item { get; set; } = item;
    public Guid? ContactId { get; set; }
    public Guid? ScheduleId { get; set; }
    public Guid? BroadcastId { get; set; }
    public Guid? BatchId { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
}
