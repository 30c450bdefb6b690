// Stands in for the app's server: the profile's own data (avatars, email changes, account notices).
using SendMessageManagerFrontend.Services;

namespace Backend;

public partial class Store
{
    /// <summary>Uploaded or generated avatar images, served at /api/v1/avatar/{id}.</summary>
    public Dictionary<Guid, (string ContentType, byte[] Bytes)> Avatars { get; } = new();

    /// <summary>Email changes under way, by user: the new address and the codes sent for it.</summary>
    public Dictionary<Guid, EmailChange> EmailChanges { get; } = new();

    public Dictionary<Guid, AccountNoticeSettings> AccountNotices { get; } = new();
}

public sealed class EmailChange
{
    public required string NewEmail { get; init; }
    public required string WhatsAppCode { get; init; }
    public string? EmailCode { get; set; }
}
