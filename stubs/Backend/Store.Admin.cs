// Stands in for the app's server: the admin area's data — site switches, the system notifier's
// simulated WhatsApp session, the background-job store, the proxy pool and the invites.
using System.Security.Cryptography;
using System.Text;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public partial class Store
{
    public bool ProxyEnabled { get; set; }
    public bool InviteOnly { get; set; }

    /// <summary>Ends every sign-in session of a user.</summary>
    public void EndSessionsOf(Guid userId)
    {
        lock (Sync)
        {
            foreach (var key in _accessTokens.Where(p => p.Value.UserId == userId).Select(p => p.Key).ToList()) _accessTokens.Remove(key);
            foreach (var key in _refreshTokens.Where(p => p.Value == userId).Select(p => p.Key).ToList()) _refreshTokens.Remove(key);
        }
    }

    // The system notifier's WhatsApp: a connect shows a QR code that the "phone" scans after NotifierScanDelay.
    public string NotifierStatus { get; private set; } = "disconnected";
    private string? _notifierQrCode;
    public TimeSpan NotifierScanDelay { get; set; } = TimeSpan.FromSeconds(5);

    public WhatsAppStatusResponse NotifierResponse()
    {
        lock (Sync)
            return new(NotifierStatus, NotifierStatus == "connected", _notifierQrCode, _notifierQrCode is null ? null : QrImage(_notifierQrCode));
    }

    public void ConnectNotifier()
    {
        var code = Guid.NewGuid().ToString("N");
        lock (Sync)
        {
            if (NotifierStatus == "connected") return;
            (NotifierStatus, _notifierQrCode) = ("qr", code);
        }
        _ = Task.Delay(NotifierScanDelay).ContinueWith(_ =>
        {
            lock (Sync)
                if (_notifierQrCode == code) (NotifierStatus, _notifierQrCode) = ("connected", null);
        });
    }

    public void DisconnectNotifier()
    {
        lock (Sync) (NotifierStatus, _notifierQrCode) = ("disconnected", null);
    }

    /// <summary>A QR-like picture drawn from the code's hash.</summary>
    private static string QrImage(string code)
    {
        var bits = SHA512.HashData(Encoding.UTF8.GetBytes(code));
        var cells = string.Concat(Enumerable.Range(0, 441).Where(i => ((bits[i % 64] >> (i / 64)) & 1) == 1)
            .Select(i => $"<rect x='{i % 21}' y='{i / 21}' width='1' height='1'/>"));
        var svg = $"<svg xmlns='http://www.w3.org/2000/svg' viewBox='-1 -1 23 23'><rect x='-1' y='-1' width='23' height='23' fill='white'/>{cells}</svg>";
        return "data:image/svg+xml;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(svg));
    }

    /// <summary>Background jobs (Status "Enqueued", "Scheduled", "Processing" or "Failed").</summary>
    public List<HangfireJobDto> Jobs { get; } = new();
    private int _lastJobId;

    /// <summary>Records a background job, as the dispatcher does for each broadcast it queues, and
    /// returns its id.</summary>
    public string RecordJob(string method, string arguments, string status = "Enqueued", DateTime? scheduledAt = null)
    {
        lock (Sync)
        {
            var job = new HangfireJobDto
            {
                Id = (++_lastJobId).ToString(), Method = method, Arguments = arguments, Status = status,
                EnqueuedAt = status == "Scheduled" ? null : DateTime.UtcNow, ScheduledAt = scheduledAt
            };
            Jobs.Add(job);
            return job.Id;
        }
    }

    /// <summary>A user's WhatsApp instance, named as the proxy pool names it.</summary>
    public static string InstanceOf(StoredUser user) => InstanceName(user.Id);

    /// <summary>The pool's proxy of a connected instance, or null.</summary>
    public StoredProxy? ProxyOf(string instance)
    {
        lock (Sync)
        {
            var assignment = ProxyAssignments().FirstOrDefault(a => a.InstanceName == instance);
            return assignment is null ? null : ProxyPool.First(p => p.Id == assignment.ProxyId);
        }
    }

    public List<StoredInvite> Invites { get; } = new();

    /// <summary>Whether the sign-in page lets an email in: while sign-in is invite-only, a new email
    /// needs a pending, unexpired invite naming it, which is then used.</summary>
    public bool Admits(string email)
    {
        lock (Sync)
        {
            if (!InviteOnly || Users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase))) return true;
            var index = Invites.FindIndex(i => !i.IsUsed && i.ExpiresAt >= DateTime.UtcNow && string.Equals(i.Email, email, StringComparison.OrdinalIgnoreCase));
            if (index >= 0) Invites[index] = Invites[index] with { IsUsed = true };
            return index >= 0;
        }
    }
}

public sealed record StoredInvite(Guid Id, string Code, string? Email, string? Phone, string Plan,
    DateTime CreatedAt, DateTime ExpiresAt, int ValidDays, bool IsUsed);
