// Stands in for the app's server: the in-memory store of users and sign-in sessions. Other areas
// keep their data in further parts of this partial class.
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public partial class Store
{
    public const string AccessCookie = "sm_access";
    public const string RefreshCookie = "sm_refresh";
    public static readonly TimeSpan AccessLifetime = TimeSpan.FromMinutes(15);

    /// <summary>Every change to the store runs under this lock.</summary>
    public object Sync { get; } = new();
    public List<StoredUser> Users { get; } = new();
    private readonly Dictionary<string, (Guid UserId, DateTime ExpiresAt)> _accessTokens = new();
    private readonly Dictionary<string, Guid> _refreshTokens = new();

    public StoredUser FindOrCreateUser(string email, string role = "user")
    {
        lock (Sync)
        {
            var user = Users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
            if (user is not null) return user;
            user = new StoredUser { Email = email, Name = email.Split('@')[0], Role = role };
            Users.Add(user);
            return user;
        }
    }

    /// <summary>Issues new access and refresh cookies for the user.</summary>
    public void StartSession(HttpContext context, StoredUser user)
    {
        var (access, refresh) = CreateSession(user.Id);
        context.Response.Cookies.Append(AccessCookie, access, CookieOptions());
        context.Response.Cookies.Append(RefreshCookie, refresh, CookieOptions());
    }

    /// <summary>Creates the access and refresh tokens of a new session.</summary>
    public (string Access, string Refresh) CreateSession(Guid userId)
    {
        var refresh = NewToken();
        lock (Sync) _refreshTokens[refresh] = userId;
        return (NewAccessToken(userId), refresh);
    }

    public void IssueAccessCookie(HttpContext context, Guid userId) =>
        context.Response.Cookies.Append(AccessCookie, NewAccessToken(userId), CookieOptions());

    private string NewAccessToken(Guid userId)
    {
        var access = NewToken();
        lock (Sync) _accessTokens[access] = (userId, DateTime.UtcNow + AccessLifetime);
        return access;
    }

    public StoredUser? UserFor(HttpContext context)
    {
        if (!context.Request.Cookies.TryGetValue(AccessCookie, out var access)) return null;
        lock (Sync)
        {
            if (!_accessTokens.TryGetValue(access, out var entry) || entry.ExpiresAt < DateTime.UtcNow) return null;
            return Users.FirstOrDefault(u => u.Id == entry.UserId && !u.IsBanned);
        }
    }

    public StoredUser? UserForRefresh(HttpContext context)
    {
        if (!context.Request.Cookies.TryGetValue(RefreshCookie, out var refresh)) return null;
        lock (Sync)
            return _refreshTokens.TryGetValue(refresh, out var id) ? Users.FirstOrDefault(u => u.Id == id) : null;
    }

    /// <summary>Forgets the caller's cookies, or every session of a user when one is given.</summary>
    public void EndSession(HttpContext context, Guid? userId = null)
    {
        lock (Sync)
        {
            if (context.Request.Cookies.TryGetValue(AccessCookie, out var access)) _accessTokens.Remove(access);
            if (context.Request.Cookies.TryGetValue(RefreshCookie, out var refresh)) _refreshTokens.Remove(refresh);
            if (userId is { } id)
            {
                foreach (var key in _accessTokens.Where(p => p.Value.UserId == id).Select(p => p.Key).ToList()) _accessTokens.Remove(key);
                foreach (var key in _refreshTokens.Where(p => p.Value == id).Select(p => p.Key).ToList()) _refreshTokens.Remove(key);
            }
        }
        context.Response.Cookies.Delete(AccessCookie);
        context.Response.Cookies.Delete(RefreshCookie);
    }

    public int ActiveSessionCount()
    {
        lock (Sync) return _accessTokens.Count(p => p.Value.ExpiresAt >= DateTime.UtcNow);
    }

    private static string NewToken() => Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(24));

    private static CookieOptions CookieOptions() => new() { HttpOnly = true, SameSite = SameSiteMode.Lax, Path = "/" };
}

public class StoredUser
{
    public Guid Id { get; } = Guid.NewGuid();
    public string Email { get; set; } = "";
    public string Name { get; set; } = "";
    public string Role { get; set; } = "user";
    public string? PhoneNumber { get; set; }
    public bool PhoneVerified { get; set; }
    public string CountryCode { get; set; } = "";
    public string CountryIsoCode { get; set; } = "";
    public string DialCode { get; set; } = "";
    public bool TermsAccepted { get; set; }
    public DateTime? TermsAcceptedAt { get; set; }
    public string TimeZone { get; set; } = "";
    public string Theme { get; set; } = "";
    public string? AvatarUrl { get; set; }
    public bool IsBanned { get; set; }
    public DateTime? ScheduledDeletionAt { get; set; }
    public DateTime CreatedAt { get; } = DateTime.UtcNow;

    public HashSet<string> Roles => Role == "super-admin" ? ["super-admin", "admin"] : [Role];

    public UserDto ToDto() => new(
        Id, Name, Email, PhoneNumber, PhoneVerified, IsActive: true, Role, IsBanned,
        TermsAccepted, TermsAcceptedAt?.ToString("O"), IsSuperAdmin: Role == "super-admin",
        TimeZone, CountryCode, CountryIsoCode, DialCode, Roles, Theme, AvatarUrl, ScheduledDeletionAt);
}
