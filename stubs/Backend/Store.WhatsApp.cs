// Stands in for the app's server: the WhatsApp gateway's session of each user, simulated since the
// real gateway can't be had. A connect shows a QR code that the "phone" scans a moment later.
using QRCoder;
using SendMessageManagerFrontend.Services;

namespace Backend;

public partial class Store
{
    private readonly Dictionary<Guid, WhatsAppSession> _whatsAppSessions = new();

    /// <summary>Raised with the user and the new status whenever a session's status changes.</summary>
    public event Action<Guid, string>? WhatsAppStatusChanged;

    public WhatsAppSession WhatsAppSessionOf(Guid userId)
    {
        lock (Sync)
        {
            if (!_whatsAppSessions.TryGetValue(userId, out var session)) _whatsAppSessions[userId] = session = new();
            return session;
        }
    }

    public bool IsWhatsAppConnected(Guid userId) => WhatsAppSessionOf(userId).Status == "connected";

    /// <summary>Sets the status and drops any pending QR code.</summary>
    public void SetWhatsAppStatus(Guid userId, string status) => SetWhatsAppStatus(userId, status, null, null);

    /// <summary>Shows a new QR code; the phone scans it after the session's ScanDelay.</summary>
    public void StartWhatsAppPairing(Guid userId)
    {
        var code = Guid.NewGuid().ToString("N");
        var image = "data:image/png;base64," + Convert.ToBase64String(PngByteQRCodeHelper.GetQRCode(code, QRCodeGenerator.ECCLevel.M, 8));
        SetWhatsAppStatus(userId, "pairing", code, image);
        _ = Task.Delay(WhatsAppSessionOf(userId).ScanDelay).ContinueWith(_ =>
        {
            lock (Sync)
                if (WhatsAppSessionOf(userId).QrCode == code) SetWhatsAppStatus(userId, "connected");
        });
    }

    private void SetWhatsAppStatus(Guid userId, string status, string? qrCode, string? qrCodeImage)
    {
        var session = WhatsAppSessionOf(userId);
        lock (Sync) (session.Status, session.QrCode, session.QrCodeImage) = (status, qrCode, qrCodeImage);
        WhatsAppStatusChanged?.Invoke(userId, status);
    }
}

public sealed class WhatsAppSession
{
    public string Status { get; set; } = "disconnected";
    public string? QrCode { get; set; }
    public string? QrCodeImage { get; set; }
    public TimeSpan ScanDelay { get; set; } = TimeSpan.FromSeconds(8);
    /// <summary>Test hook: the gateway answers with this status code and detail.</summary>
    public int? FaultStatusCode { get; set; }
    public string FaultDetail { get; set; } = "";

    public WhatsAppStatusResponse ToResponse() => new(Status, Status == "connected", QrCode, QrCodeImage);
}
