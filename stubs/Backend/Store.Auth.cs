// Stands in for the app's server: the sign-in data of the stand-in identity provider, passwords,
// e-mail and phone codes, and the published terms.
using System.Security.Cryptography;
using System.Text;
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public partial class Store
{
    /// <summary>Password sign-in; the fixed development user is known from the start.</summary>
    public Dictionary<string, string> Passwords { get; } = new(StringComparer.OrdinalIgnoreCase) { ["dev@localhost"] = "dev" };
    /// <summary>Codes sent to e-mail addresses before registering.</summary>
    public Dictionary<string, string> EmailCodes { get; } = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>The last phone code sent to each user, with the number it was sent to.</summary>
    public Dictionary<Guid, (string Phone, string Code)> PhoneCodes { get; } = new();
    private readonly Dictionary<string, Guid> _oidcSessions = new();

    /// <summary>The published terms and privacy policy by language.</summary>
    public Dictionary<string, LegalDocumentDto> LegalDocuments { get; } = new()
    {
        ["pt-BR"] = Legal("pt-BR", "<h3>Termos de Uso</h3><p>Ao usar o serviço você concorda em enviar mensagens apenas a contatos que as aceitaram.</p>",
            "<h3>Política de Privacidade</h3><p>Guardamos seus contatos e mensagens só para prestar o serviço.</p>"),
        ["en-US"] = Legal("en-US", "<h3>Terms of Service</h3><p>By using the service you agree to message only contacts who have opted in.</p>",
            "<h3>Privacy Policy</h3><p>We keep your contacts and messages only to provide the service.</p>"),
    };

    private static LegalDocumentDto Legal(string language, string terms, string privacy) =>
        new("1.0", language, Sha256(terms), Sha256(privacy), terms, privacy, IsPublished: true);

    private static string Sha256(string text) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));

    public static string NewCode() => RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");

    /// <summary>A one-time id by which the sign-in callback reads the new session.</summary>
    public string CreateOidcSession(Guid userId)
    {
        var sid = NewToken();
        lock (Sync) _oidcSessions[sid] = userId;
        return sid;
    }

    public StoredUser? TakeOidcSession(string sid)
    {
        lock (Sync)
            return _oidcSessions.Remove(sid, out var id) ? Users.FirstOrDefault(u => u.Id == id) : null;
    }
}
