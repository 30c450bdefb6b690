// Stands in for the app's server: the simulated WhatsApp gateway's address book (filled by the
// senders of inbound messages) and groups (filled by a test or a conversion) of each user, the
// opt-out of contacts by an inbound message, and the sexual-orientation reference list.
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public partial class Store
{
    /// <summary>The address book of each user's WhatsApp account; a null phone is one WhatsApp hides.</summary>
    public Dictionary<Guid, List<AddressBookEntry>> WhatsAppAddressBook { get; } = new();

    /// <summary>The groups each user's WhatsApp account belongs to, as the gateway reports them.</summary>
    public Dictionary<Guid, List<GatewayGroup>> WhatsAppGatewayGroups { get; } = new();

    /// <summary>The sender of an inbound message joins the user's address book, by the name it gives or else its phone.</summary>
    public void AddToAddressBook(Guid userId, string phone, string? name)
    {
        lock (Sync)
        {
            var book = WhatsAppAddressBook.TryGetValue(userId, out var list) ? list : WhatsAppAddressBook[userId] = [];
            if (!book.Exists(e => e.PhoneNumber == phone)) book.Add(new(name ?? phone, phone));
        }
    }

    private static readonly string[] OptOutWords = ["SAIR", "STOP"];

    /// <summary>An inbound opt-out word from the phone of one of the user's contacts opts that contact out.</summary>
    public void OptOutOnReply(Guid userId, string phone, string text)
    {
        if (!OptOutWords.Contains(text.Trim(), StringComparer.OrdinalIgnoreCase)) return;
        var now = DateTime.UtcNow;
        lock (Sync)
            foreach (var c in Contacts.Where(c => c.UserId == userId && ContactEndpoints.HasNumber(c.Item, phone)))
                c.Item = c.Item with { IsActive = false, OptOut = true, OptOutAt = now, OptOutReason = text.Trim(), UpdatedAt = now };
    }

    public static readonly List<SexualOrientationDto> SexualOrientations =
    [
        new(Guid.Parse("5f1c0000-0000-4000-8000-000000000001"), "Heterossexual", "Heterosexual", "Opposite gender"),
        new(Guid.Parse("5f1c0000-0000-4000-8000-000000000002"), "Homossexual", "Homosexual", "Same gender"),
        new(Guid.Parse("5f1c0000-0000-4000-8000-000000000003"), "Bissexual", "Bisexual", "More than one gender"),
        new(Guid.Parse("5f1c0000-0000-4000-8000-000000000004"), "Pansexual", "Pansexual", "Any gender"),
        new(Guid.Parse("5f1c0000-0000-4000-8000-000000000005"), "Assexual", "Asexual", "None"),
        new(Guid.Parse("5f1c0000-0000-4000-8000-000000000006"), "Prefiro não informar", "Prefer not to say", null),
    ];
}

public sealed record AddressBookEntry(string Name, string? PhoneNumber);

public sealed class GatewayGroup
{
    public string Jid { get; init; } = "";
    public string Name { get; set; } = "";
    /// <summary>The owner's phone number; the owner is the group's super admin.</summary>
    public string? Owner { get; init; }
    public List<string> Participants { get; init; } = new();
}
