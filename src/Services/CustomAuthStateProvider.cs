/*
 * Keeps the Blazor authentication state for a cookie-or-bearer session and decides when the access
 * cookie should be renewed. Login, logout, refresh and state-change notifications change the
 * shared fields under one lock and bump version counters. GetAuthenticationStateAsync builds the
 * principal from a cached JWT or a server profile lookup. Any load that finds the version moved on
 * throws its result away. Access-cookie leases are kept in memory and copied to local storage, and
 * ShouldRenewAccessCookieAsync reads them back to pick the renewal time.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System.Linq;
using System.Security.Claims;
using System.Text.Json;
using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;
using SendMessageManagerFrontend.DTOs;
using Blazored.LocalStorage;
using Refit;
namespace SendMessageManagerFrontend.Services
{
    public sealed class CustomAuthStateProvider : AuthenticationStateProvider, IDisposable
    {
        private const string AccessCookieLeaseKey = "accessCookieLease";
        /// <summary>
        /// Renewal becomes due once the lease expiry is this close; for example, a lease expiring
        /// at 10:15 is due from 10:13 on.
        /// </summary>
        private static readonly TimeSpan RenewalWindow = TimeSpan.FromMinutes(2);
        private static readonly TimeSpan RenewalFailureDelay = TimeSpan.FromSeconds(30);
        private readonly ILocalStorageService _localStorage;
        private readonly IAuthApi _authApi;
        private readonly TimeProvider _timeProvider;
        /// <summary>
        /// Lets only one authentication-state load run at a time; the shared fields themselves are
        /// guarded by _sessionSync.
        /// </summary>
        private readonly SemaphoreSlim _stateGate = new(1, 1);
        private readonly object _sessionSync = new();
        /// <summary>
        /// When true, GetAuthenticationStateAsync returns _currentPrincipal without a server call;
        /// login and NotifyStateChanged clear it to force a fresh check.
        /// </summary>
        private bool _loaded;
        private string? _accessToken;
        private UserDto? _sessionProfile;
        /// <summary>
        /// Sticky flag set only by a logout with sessionEnded; only NotifyUserLoggedIn clears it,
        /// and while set, refresh, verification and renewal all refuse.
        /// </summary>
        private volatile bool _knownSessionEnded;
        /// <summary>
        /// Bumped on every login, logout and forced re-check; async work compares a snapshot
        /// against it and drops its result if the session changed meanwhile.
        /// </summary>
        private long _sessionVersion;
        /// <summary>
        /// Bumped on login, logout and refresh but not on NotifyStateChanged, so callers can detect
        /// refreshes separately from identity changes.
        /// </summary>
        private long _refreshVersion;
        private AccessCookieLease? _accessCookieLease;
        /// <summary>
        /// One-shot lifetime stored by PrepareLoginAccessCookieLifetime and used by the next login
        /// that passes no lifetime of its own.
        /// </summary>
        private int? _nextLoginAccessCookieLifetime;
        private DateTimeOffset _nextProactiveRefreshAt;
        private ClaimsPrincipal _currentPrincipal = new(new ClaimsIdentity());
        private bool _proactiveRefreshRejected;
        /// <summary>
        /// Set when a session has an identity but no lease, so ShouldRenewAccessCookieAsync asks
        /// for a renewal to get one.
        /// </summary>
        private bool _needsLeaseAfterVerification = true;
        public string? AccessToken => _accessToken;
        public bool IsSessionKnownEnded => _knownSessionEnded;
        public long SessionVersion => Interlocked.Read(ref _sessionVersion);
        public long RefreshVersion => Interlocked.Read(ref _refreshVersion);

        public CustomAuthStateProvider(ILocalStorageService localStorage, IAuthApi authApi)
            : this(localStorage, authApi, TimeProvider.System)
        {
        }

        public CustomAuthStateProvider(
            ILocalStorageService localStorage,
            IAuthApi authApi,
            TimeProvider timeProvider)
        {
            _localStorage = localStorage;
            _authApi = authApi;
            _timeProvider = timeProvider;
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            // Unlocked fast path; a stale read at worst falls through to the gate, where the flag
            // is checked again.
            if (_loaded) return new AuthenticationState(_currentPrincipal);

            await _stateGate.WaitAsync();
            var loadVersion = SessionVersion;
            try
            {
                if (_loaded) return new AuthenticationState(_currentPrincipal);
                var startedVersion = SessionVersion;
                var token = _accessToken;
                // A cached bearer token is trusted locally while its exp claim is unexpired, which
                // avoids a server round trip.
                if (!string.IsNullOrEmpty(token))
                {
                    token = token.Trim('"');
                    var cachedClaims = ParseJwt(token).ToList();
                    var expiryClaim = cachedClaims.FirstOrDefault(c => c.Type == "exp");
                    // A missing or unparsable exp counts as unexpired, so such a token is accepted
                    // just as a token with a future exp is.
                    if (expiryClaim is null
                        || !long.TryParse(expiryClaim.Value, out var expiryUnixSeconds)
                        || DateTimeOffset.FromUnixTimeSeconds(expiryUnixSeconds).UtcDateTime >= DateTime.UtcNow)
                    {
                        lock (_sessionSync)
                        {
                            // Accept the JWT principal only if no login or logout ran since this
                            // load started and the session was not ended.
                            if (startedVersion == SessionVersion && !_knownSessionEnded)
                            {
                                _currentPrincipal = new ClaimsPrincipal(
                                    new ClaimsIdentity(
                                        cachedClaims,
                                        "jwt",
                                        "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name",
                                        "http://schemas.microsoft.com/ws/2008/06/identity/claims/role"));
                                _loaded = true;
                                return new AuthenticationState(_currentPrincipal);
                            }
                            // Another call already published a newer state, so return that one
                            // rather than checking with the server.
                            if (_loaded) return new AuthenticationState(_currentPrincipal);
                        }
                    }
                }

                const int maxVerificationAttempts = 3;

                // Retries only when the session version moved during the call; an exception with
                // an unchanged version escapes to the outer catch.
                for (var attempt = 0; attempt < maxVerificationAttempts; attempt++)
                {
                    var version = SessionVersion;
                    ApiResponse<UserDto> meResponse;
                    try { meResponse = await _authApi.GetMeAsync(false); }
                    catch when (version != SessionVersion)
                    {
                        if (_loaded) return new AuthenticationState(_currentPrincipal);
                        continue;
                    }
                    if (version != SessionVersion)
                    {
                        if (_loaded) return new AuthenticationState(_currentPrincipal);
                        continue;
                    }

                    lock (_sessionSync)
                    {
                        if (version != SessionVersion)
                        {
                            if (_loaded) return new AuthenticationState(_currentPrincipal);
                            continue;
                        }
                        // A non-success response leaves an anonymous principal, and it is still
                        // marked loaded so later calls do not hit the server again.
                        _sessionProfile = meResponse.IsSuccessStatusCode ? meResponse.Content : null;
                        _currentPrincipal = _sessionProfile is not null
                            ? CreatePrincipal(_sessionProfile)
                            : new ClaimsPrincipal(new ClaimsIdentity());
                        _loaded = true;
                        return new AuthenticationState(_currentPrincipal);
                    }
                }
                // Reached only after three stale attempts; _loaded stays false, so the next call
                // verifies again.
                _currentPrincipal = new ClaimsPrincipal(new ClaimsIdentity());
                return new AuthenticationState(_currentPrincipal);
            }
            catch
            {
                lock (_sessionSync)
                {
                    // The session changed after this load began, so keep whatever principal that
                    // newer change installed.
                    if (loadVersion != SessionVersion) return new AuthenticationState(_currentPrincipal);
                    // On a failed lookup, keep the last known profile unless the session was
                    // ended, and mark loaded to avoid a retry loop.
                    _currentPrincipal = _sessionProfile is not null && !_knownSessionEnded
                        ? CreatePrincipal(_sessionProfile)
                        : new ClaimsPrincipal(new ClaimsIdentity());
                    _loaded = true;
                    return new AuthenticationState(_currentPrincipal);
                }
            }
            finally
            {
                _stateGate.Release();
            }
        }

        /// <summary>
        /// Replaces the whole session state at once, then resets _loaded so subscribers get a state
        /// rebuilt by a fresh verification.
        /// </summary>
        public async Task NotifyUserLoggedIn(
            string token,
            string refreshToken,
            UserDto? profile = null,
            int? accessCookieExpiresInSeconds = null)
        {
            AccessCookieLease? lease;
            lock (_sessionSync)
            {
                _accessToken = string.IsNullOrWhiteSpace(token) ? null : token.Trim('"');
                _sessionProfile = profile;
                _currentPrincipal = profile is not null
                    ? CreatePrincipal(profile)
                    : new ClaimsPrincipal(new ClaimsIdentity());
                _knownSessionEnded = false;
                lease = CreateAccessCookieLease(
                    accessCookieExpiresInSeconds ?? _nextLoginAccessCookieLifetime);
                _accessCookieLease = lease;
                _needsLeaseAfterVerification = lease is null && profile is not null;
                _proactiveRefreshRejected = false;
                _nextLoginAccessCookieLifetime = null;
                _nextProactiveRefreshAt = default;
                _loaded = false;
                Interlocked.Increment(ref _sessionVersion);
                Interlocked.Increment(ref _refreshVersion);
            }
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
            if (lease is not null)
            {
                // Runs after the notification so that a storage delay does not hold up the UI; the
                // in-memory lease is already in place.
                await PersistAccessCookieLeaseAsync(lease);
            }
        }

        public async Task NotifyUserLogout(bool sessionEnded = false)
        {
            lock (_sessionSync)
            {
                _accessToken = null;
                _sessionProfile = null;
                _accessCookieLease = null;
                _needsLeaseAfterVerification = false;
                _proactiveRefreshRejected = false;
                _nextLoginAccessCookieLifetime = null;
                _nextProactiveRefreshAt = default;
                if (sessionEnded) _knownSessionEnded = true;
                _currentPrincipal = new ClaimsPrincipal(new ClaimsIdentity());
                // Marked loaded with an anonymous principal, so the following state query needs no
                // server call.
                _loaded = true;
                Interlocked.Increment(ref _sessionVersion);
                Interlocked.Increment(ref _refreshVersion);
            }
            var keys = new[] { "token", "refreshToken", "idToken", "user", AccessCookieLeaseKey };
            // Each key is removed on its own, so a failure on one key does not stop the rest.
            foreach (var key in keys)
                try { await _localStorage.RemoveItemAsync(key); } catch { }
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }


        public Task<bool> CanAttemptRefreshAsync()
            => Task.FromResult(!_knownSessionEnded);

        public void PrepareLoginAccessCookieLifetime(int expiresInSeconds)
        {
            lock (_sessionSync)
            {
                // Zero or a negative value clears any stored lifetime, so the next login falls
                // back to no lease.
                _nextLoginAccessCookieLifetime = expiresInSeconds > 0 ? expiresInSeconds : null;
            }
        }

        public async Task<bool> ShouldRenewAccessCookieAsync(bool checkSharedLease)
        {
            lock (_sessionSync)
            {
                // Renewal applies only to an authenticated cookie session; a session holding a
                // bearer token or already ended is never renewed.
                if (_knownSessionEnded
                    || _currentPrincipal.Identity?.IsAuthenticated != true
                    || !string.IsNullOrEmpty(_accessToken))
                {
                    return false;
                }
            }

            if (checkSharedLease)
            {
                AccessCookieLease? sharedLease = null;
                try
                {
                    sharedLease = await _localStorage.GetItemAsync<AccessCookieLease>(AccessCookieLeaseKey);
                }
                catch
                {
                    // Lease storage failure cannot prove a newer session exists.
                }

                if (sharedLease is not null)
                {
                    lock (_sessionSync)
                    {
                        // Adopt a stored lease only if a local one exists, the stored one was not
                        // recorded in the future, has a positive lifetime and is newer than the
                        // local one.
                        if (_accessCookieLease is not null
                            && sharedLease.RecordedAt <= _timeProvider.GetUtcNow()
                            && sharedLease.ExpiresAt > sharedLease.RecordedAt
                            && sharedLease.RecordedAt > _accessCookieLease.RecordedAt)
                        {
                            // Keeps the newer record time but the earlier expiry; for example,
                            // local 10:00 to 10:15 and shared 10:05 to 10:20 give 10:05 to 10:15.
                            _accessCookieLease = new AccessCookieLease(
                                sharedLease.RecordedAt,
                                sharedLease.ExpiresAt < _accessCookieLease.ExpiresAt
                                    ? sharedLease.ExpiresAt
                                    : _accessCookieLease.ExpiresAt
                            );
                            // A newer lease counts as a fresh refresh, so earlier deferral or
                            // rejection is lifted.
                            _proactiveRefreshRejected = false;
                            _nextProactiveRefreshAt = default;
                        }
                    }
                }
            }

            // State is checked again because it may have changed during the storage await.
            lock (_sessionSync)
            {
                var now = _timeProvider.GetUtcNow();
                return !_knownSessionEnded
                    && _currentPrincipal.Identity?.IsAuthenticated == true
                    && string.IsNullOrEmpty(_accessToken)
                    && !_proactiveRefreshRejected
                    && now >= _nextProactiveRefreshAt
                    && (_accessCookieLease is null
                        ? _needsLeaseAfterVerification
                        : _accessCookieLease.ExpiresAt <= now + RenewalWindow);
            }
        }

        public void DeferProactiveRefresh()
        {
            lock (_sessionSync)
            {
                // Holds off proactive renewal for 30 seconds; login, refresh or adopting a newer
                // stored lease resets it.
                _nextProactiveRefreshAt = _timeProvider.GetUtcNow() + RenewalFailureDelay;
            }
        }

        public void RejectProactiveRefresh()
        {
            lock (_sessionSync)
            {
                // Stops proactive renewal until a login, refresh or a newer stored lease clears
                // the flag.
                _proactiveRefreshRejected = true;
            }
        }

        public async Task<UserDto?> GetVerifiedUserAsync()
        {
            long expectedVersion;
            UserDto? profile;
            lock (_sessionSync)
            {
                if (_knownSessionEnded) return null;
                // The version is snapshotted so that a login or logout during the awaits below
                // turns the result into null.
                expectedVersion = _sessionVersion;
                profile = _sessionProfile;
            }

            ClaimsPrincipal? principal = null;
            // With no profile in memory, fall back to the principal, loading it if needed, and
            // match it by id below.
            if (profile is null)
            {
                var authState = await GetAuthenticationStateAsync();
                if (authState.User.Identity?.IsAuthenticated != true)
                {
                    return null;
                }
                principal = authState.User;
            }

            UserDto? storedProfile = null;
            try
            {
                storedProfile = await _localStorage.GetItemAsync<UserDto>("user");
            }
            catch
            {
                // Secondary storage failure does not affect identity verification.
            }

            lock (_sessionSync)
            {
                if (_knownSessionEnded || _sessionVersion != expectedVersion) return null;
                profile = _sessionProfile ?? profile;
            }

            if (profile is not null)
            {
                // The stored profile is used only when its Id matches the session, so data cached
                // for another user is never returned.
                return storedProfile?.Id == profile.Id ? storedProfile : profile;
            }

            // The principal path only has the nameidentifier claim, which comes from
            // CreatePrincipal or the JWT nameid or sub claim.
            if (Guid.TryParse(
                    principal?.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")?.Value,
                    out var userId)
                && storedProfile is not null
                && storedProfile.Id == userId)
            {
                return storedProfile;
            }

            return null;
        }

        /// <summary>
        /// Expects a version the caller read earlier; a change in between means the profile belongs
        /// to a session that is gone.
        /// </summary>
        public bool AcceptVerifiedUser(UserDto profile, long expectedVersion, bool allowIdentityChange = false)
        {
            lock (_sessionSync)
            {
                if (_knownSessionEnded || _sessionVersion != expectedVersion) return false;
                if (!allowIdentityChange)
                {
                    var confirmedUserIdText = _currentPrincipal.FindFirst(
                        "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")?.Value;
                    // The confirmed id is the profile Id if present, otherwise the principal's
                    // parsed id; if neither is known, any profile is accepted.
                    var confirmedUserId = _sessionProfile?.Id
                        ?? (Guid.TryParse(confirmedUserIdText, out var parsedUserId)
                            ? parsedUserId
                            : null);
                    if (confirmedUserId is not null && confirmedUserId != profile.Id) return false;
                }
                // Only the stored profile changes; _currentPrincipal stays as it was until the
                // next load.
                _sessionProfile = profile;
                return true;
            }
        }

        /// <summary>
        /// Refresh keeps the same identity, so only _refreshVersion moves and the loaded principal
        /// stays valid.
        /// </summary>
        public async Task NotifySessionRefreshedAsync(int accessCookieExpiresInSeconds)
        {
            AccessCookieLease? lease;
            lock (_sessionSync)
            {
                if (_knownSessionEnded) return;
                lease = CreateAccessCookieLease(accessCookieExpiresInSeconds);
                _accessCookieLease = lease;
                // A refresh that reports no lifetime leaves the session lease-less and still
                // eligible, so renewal can be due again right away.
                _needsLeaseAfterVerification = lease is null;
                _proactiveRefreshRejected = false;
                _nextProactiveRefreshAt = default;
                Interlocked.Increment(ref _refreshVersion);
            }
            if (lease is not null)
            {
                await PersistAccessCookieLeaseAsync(lease);
            }
        }

        private AccessCookieLease? CreateAccessCookieLease(int? expiresInSeconds)
        {
            // Returns null for a missing, zero or negative lifetime; for 900 seconds the lease
            // runs from now to now plus 15 minutes.
            if (expiresInSeconds is null or <= 0) return null;
            var recordedAt = _timeProvider.GetUtcNow();
            return new AccessCookieLease(recordedAt, recordedAt.AddSeconds(expiresInSeconds.Value));
        }

        /// <summary>
        /// Writes the lease to local storage, where ShouldRenewAccessCookieAsync reads it back when
        /// asked to check the shared lease.
        /// </summary>
        private async Task PersistAccessCookieLeaseAsync(AccessCookieLease lease)
        {
            try
            {
                await _localStorage.SetItemAsync(AccessCookieLeaseKey, lease);
            }
            catch
            {
                // The current tab records this lease in memory; storage failure should not log the user out.
            }
        }

        /// <summary>
        /// Forces a new verification of the same session; it does nothing once the session has
        /// ended, and it leaves _refreshVersion alone.
        /// </summary>
        public void NotifyStateChanged()
        {
            lock (_sessionSync)
            {
                if (_knownSessionEnded) return;
                _loaded = false;
                Interlocked.Increment(ref _sessionVersion);
            }
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        public void Dispose()
        {
            // Later loads that reach the gate will fail on the disposed semaphore.
            _stateGate.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The "cookie" authentication type makes the identity count as authenticated even when
        /// name or email are empty.
        /// </summary>
        private static ClaimsPrincipal CreatePrincipal(UserDto user)
        {
            const string nameType = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";
            const string roleType = "http://schemas.microsoft.com/ws/2008/06/identity/claims/role";
            var claims = new List<Claim>
            {
                new("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier", user.Id.ToString()),
                new(nameType, user.Name ?? string.Empty),
                new("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress", user.Email ?? string.Empty),
            };
            // With no role set, the single Role is used, or "user" if that is null too.
            var roles = user.Roles is { Count: > 0 } ? user.Roles : new HashSet<string>(
                new[] { user.Role ?? "user" }, StringComparer.OrdinalIgnoreCase);
            foreach (var role in roles) claims.Add(new Claim(roleType, role));
            // A super-admin also gets an "admin" claim; for example, roles {"Super-Admin"} produce
            // claims "Super-Admin" and "admin".
            if (roles.Any(role => string.Equals(role, "super-admin", StringComparison.OrdinalIgnoreCase)))
                claims.Add(new Claim(roleType, "admin"));
            return new ClaimsPrincipal(new ClaimsIdentity(claims, "cookie", nameType, roleType));
        }

        /// <summary>
        /// Reads claims from the payload segment only; any token without exactly three segments, or
        /// with a bad payload, yields no claims.
        /// </summary>
        private static IEnumerable<Claim> ParseJwt(string token)
        {
            var parts = token.Split('.');
            if (parts.Length != 3) return Enumerable.Empty<Claim>();
            try
            {
                using var doc = JsonDocument.Parse(ParseBase64(parts[1]));
                var root = doc.RootElement;
                var claims = new List<Claim>();
                foreach (var prop in root.EnumerateObject())
                {
                    // Short JWT claim names are mapped to the long claim types used by
                    // CreatePrincipal; other names, such as exp, are kept as they are.
                    var type = prop.Name switch
                    {
                        "unique_name" => "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name",
                        "nameid" => "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier",
                        "email" => "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress",
                        "sub" => "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier",
                        "role" => "http://schemas.microsoft.com/ws/2008/06/identity/claims/role",
                        "http://schemas.microsoft.com/ws/2008/06/identity/claims/role" => "http://schemas.microsoft.com/ws/2008/06/identity/claims/role",
                        "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name" => "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name",
                        "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier" => "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier",
                        _ => prop.Name,
                    };
                    // An array claim such as several roles becomes one claim per element.
                    if (prop.Value.ValueKind == JsonValueKind.Array)
                    {
                        foreach (var item in prop.Value.EnumerateArray()) claims.Add(new Claim(type, ReadClaimValue(item)));
                    }
                    else claims.Add(new Claim(type, ReadClaimValue(prop.Value)));
                }
                return claims;
            }
            catch { return Enumerable.Empty<Claim>(); }
        }

        /// <summary>
        /// Strings lose their JSON quotes, null becomes empty, and numbers, booleans or objects
        /// keep their raw JSON text, so exp reads as a plain digit string.
        /// </summary>
        private static string ReadClaimValue(JsonElement value) => value.ValueKind switch
        {
            JsonValueKind.String => value.GetString() ?? string.Empty,
            JsonValueKind.Undefined or JsonValueKind.Null => string.Empty,
            _ => value.GetRawText(),
        };

        private static byte[] ParseBase64(string base64)
        {
            // Turns base64url into standard base64 and pads it; a 6-character segment (length mod
            // 4 = 2) gets "==".
            var value = base64.Replace('-', '+').Replace('_', '/');
            value = (value.Length % 4) switch
            {
                2 => value + "==",
                3 => value + "=",
                _ => value,
            };
            // A length that leaves 1 modulo 4 is not padded and fails here; ParseJwt catches this
            // and returns no claims.
            return Convert.FromBase64String(value);
        }
    }
}
