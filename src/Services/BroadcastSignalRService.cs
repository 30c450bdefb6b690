/*
 * Keeps one SignalR connection to the app's broadcast hub and turns each hub message into a C#
 * event that UI code can subscribe to. StartAsync, StopAsync and DisposeAsync run one at a time
 * behind a semaphore. StartAsync checks that the user is authenticated, replaces any old
 * connection, registers the message and lifecycle handlers, starts the connection and then replays
 * the remembered dashboard joins. The access token is read from the auth provider on each connect;
 * an expired token triggers a refresh attempt, and the new token is used on the next connect.
 * Dashboard join requests are stored in two fields so that both a later start and an automatic
 * reconnect can join again.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Owns the hub connection and the pending dashboard joins. Subscribers receive hub traffic only
/// through the public events.
/// </summary>
public class BroadcastSignalRService : IAsyncDisposable
{
    /// <summary>
    /// This is replaced or set to null only while the gate is held. SafeInvokeAsync and the join
    /// methods read it without the gate, so they take a snapshot or check its state first.
    /// </summary>
    private HubConnection? _hubConnection;
    private readonly string _hubUrl;
    private readonly ILogger<BroadcastSignalRService> _logger;
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// This is an int flag (0 or 1) rather than a bool so it can be used with Interlocked.Exchange
    /// and Volatile.Read.
    /// </summary>
    private int _disposed;
    // Serializa StartAsync/StopAsync/DisposeAsync para que só uma conexão exista por vez.
    private readonly SemaphoreSlim _connectionGate = new SemaphoreSlim(1, 1);
    /// <summary>
    /// Holds the last user id passed to JoinUserDashboardAsync, in "N" format. It stays set so
    /// every later start or reconnect joins that user's dashboard group again.
    /// </summary>
    private string? _pendingUserDashboard;
    /// <summary>
    /// Once set to true, every later start or reconnect joins the admin dashboard group again.
    /// </summary>
    private bool _pendingAdminDashboard;

    // --- Eventos ---
    public event Action<PushBroadcastDto>? OnBroadcastUpdated;
    /// <summary>
    /// Every event is raised with a null-conditional Invoke, so a hub message that arrives with no
    /// subscribers is dropped. Subscribers run synchronously inside the hub handler.
    /// </summary>
    public event Action<string>? OnMessageStatusUpdated;
    public event Action<string>? OnWhatsAppStatusUpdated;
    public event Action<UserDashboardStatsDto>? OnUserDashboardStatsUpdated;
    public event Action<AdminDashboardDto>? OnAdminDashboardUpdated;
    public event Action? OnForceLogout;
    public event Action? OnRoleChanged;
    public event Action? OnSchedulesChanged;
    public event Action? OnContactsChanged;
    public event Action? OnProxySyncCompleted;
    public event Action<ProxyFailureAlertDto>? OnProxyFailureAlert;
    public event Action? OnAppointmentsChanged;
    public event Action<string>? OnNewVersionAvailable;
    public event Action? OnReconnected;

    // --- LoggerMessage (CA1848) ---
    private static readonly Action<ILogger, Exception?> _logFalhaRenovarToken =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "Falha ao renovar token no SignalR");
    /// <summary>
    /// Each delegate is built once by LoggerMessage.Define, so a log call does not parse the
    /// template again or box its arguments.
    /// </summary>
    private static readonly Action<ILogger, Exception?> _logSemTokenValido =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR StartAsync: sem token válido, abortando");
    private static readonly Action<ILogger, Exception?> _logJaConectado =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR já conectado, ignorando StartAsync");
    private static readonly Action<ILogger, HubConnectionState, Exception?> _logConexaoExiste =
        LoggerMessage.Define<HubConnectionState>(LogLevel.Debug, new EventId(0), "SignalR StartAsync: conexão existe no estado {State}, recriando");
    private static readonly Action<ILogger, Exception?> _logConectadoSucesso =
        LoggerMessage.Define(LogLevel.Information, new EventId(0), "SignalR conectado com sucesso");
    private static readonly Action<ILogger, Exception?> _logTimeoutConexao =
        LoggerMessage.Define(LogLevel.Warning, new EventId(0), "SignalR StartAsync: timeout de conexão (30s)");
    private static readonly Action<ILogger, Exception?> _logNaoAutorizado =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR StartAsync: não autorizado, token pode estar expirado");
    private static readonly Action<ILogger, Exception?> _logErroConectar =
        LoggerMessage.Define(LogLevel.Error, new EventId(0), "SignalR StartAsync: erro ao conectar");
    private static readonly Action<ILogger, Exception?> _logDashboardStatsRecebido =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR: UserDashboardStatsUpdated recebido");
    private static readonly Action<ILogger, Exception?> _logForceLogoutRecebido =
        LoggerMessage.Define(LogLevel.Warning, new EventId(0), "SignalR: ForceLogout recebido");
    private static readonly Action<ILogger, Exception?> _logRoleChangedRecebido =
        LoggerMessage.Define(LogLevel.Information, new EventId(0), "SignalR: RoleChanged recebido");
    private static readonly Action<ILogger, Exception?> _logSchedulesChangedRecebido =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR: SchedulesChanged recebido");
    private static readonly Action<ILogger, Exception?> _logContactsChangedRecebido =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR: ContactsChanged recebido");
    private static readonly Action<ILogger, Exception?> _logProxySyncCompletedRecebido =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR: ProxySyncCompleted recebido");
    private static readonly Action<ILogger, int, Exception?> _logProxyFailureAlertRecebido =
        LoggerMessage.Define<int>(LogLevel.Warning, new EventId(0), "SignalR: ProxyFailureAlert recebido - {Failed} falhas no último minuto");
    private static readonly Action<ILogger, Exception?> _logReconectando =
        LoggerMessage.Define(LogLevel.Information, new EventId(0), "SignalR reconectando...");
    private static readonly Action<ILogger, Exception?> _logReconectado =
        LoggerMessage.Define(LogLevel.Information, new EventId(0), "SignalR reconectado");
    private static readonly Action<ILogger, Exception?> _logConexaoFechadaGraceful =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "SignalR conexão fechada (graceful)");
    private static readonly Action<ILogger, Exception?> _logConexaoFechadaErro =
        LoggerMessage.Define(LogLevel.Warning, new EventId(0), "SignalR conexão fechada com erro, tentando reconectar");
    private static readonly Action<ILogger, Exception?> _logFalhaReconectar =
        LoggerMessage.Define(LogLevel.Error, new EventId(0), "Falha ao reconectar SignalR");
    private static readonly Action<ILogger, string, Exception?> _logJoinUserDashboard =
        LoggerMessage.Define<string>(LogLevel.Debug, new EventId(0), "SignalR JoinUserDashboardAsync: userId={UserId}");
    private static readonly Action<ILogger, bool, bool, Exception?> _logProcessPendingJoins =
        LoggerMessage.Define<bool, bool>(LogLevel.Debug, new EventId(0), "SignalR ProcessPendingJoinsAsync: userDashboard={HasUser}, admin={HasAdmin}");
    private static readonly Action<ILogger, string, Exception?> _logNovaVersaoDisponivel =
        LoggerMessage.Define<string>(LogLevel.Information, new EventId(0), "Nova versão disponível: {Version}");

    /// <summary>
    /// Resolves the hub URL once from the app base URI; the trailing slash is trimmed first so the
    /// join does not produce a double slash. Auth services are looked up later through
    /// _serviceProvider on each use.
    /// </summary>
    public BroadcastSignalRService(IConfiguration configuration, ILogger<BroadcastSignalRService> logger, NavigationManager navigationManager, IServiceProvider serviceProvider)
    {
        string baseUri = navigationManager.BaseUri.TrimEnd('/');
        _hubUrl = $"{baseUri}/hubs/broadcast";
        _logger = logger;
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Reads the exp claim from the JWT payload without checking the signature. Any parse failure,
    /// a missing exp, or fewer than three dot-separated parts counts as expired.
    /// </summary>
    private static bool IsTokenExpired(string token)
    {
        try
        {
            string[] parts = token.Split('.');
            if (parts.Length < 3)
            {
                return true;
            }

            // The payload is base64url, so '-' and '_' are mapped back to the standard base64
            // alphabet before decoding.
            string payload = parts[1].Replace('-', '+').Replace('_', '/');
            // Padding restores a multiple of four characters. For example, a 22-character payload
            // has mod 2 and gets "==" appended, giving 24.
            int mod = payload.Length % 4;
            if (mod > 0)
            {
                payload += new string('=', 4 - mod);
            }

            byte[] jsonBytes = Convert.FromBase64String(payload);
            string json = System.Text.Encoding.UTF8.GetString(jsonBytes);

            using JsonDocument doc = JsonDocument.Parse(json);
            // exp is in Unix seconds. The token counts as expired only when exp is more than one
            // minute in the past, so a token whose exp was 30 seconds ago is still returned as
            // valid. A non-numeric exp throws in GetInt64 and lands in the catch.
            if (doc.RootElement.TryGetProperty("exp", out JsonElement expElement))
            {
                long exp = expElement.GetInt64();
                DateTimeOffset expTime = DateTimeOffset.FromUnixTimeSeconds(exp);
                // Tolerância de 1 min após a expiração.
                return expTime < DateTimeOffset.UtcNow.AddMinutes(-1);
            }
        }
        catch
        {
            // Token malformado — tratar como expirado
        }
        return true;
    }

    /// <summary>
    /// Used as the connection's AccessTokenProvider, so it runs on every connect and every
    /// reconnect. If the provider is not a CustomAuthStateProvider, or it holds no token, this
    /// returns null.
    /// </summary>
    private async Task<string?> GetValidTokenAsync()
    {
        CustomAuthStateProvider? authProvider = _serviceProvider.GetRequiredService<AuthenticationStateProvider>() as CustomAuthStateProvider;
        string? rawToken = authProvider?.AccessToken;
        // Strips surrounding double quotes, so a stored value of "\"abc\"" becomes abc.
        string? token = rawToken?.Trim('"');
        if (string.IsNullOrEmpty(token))
        {
            return null;
        }

        // Token válido: retorna direto. SignalR conecta normalmente.
        if (!IsTokenExpired(token))
        {
            return token;
        }

        // Token expirado: tenta refresh silencioso (não desloga o usuário se falhar).
        return await TryRefreshTokenAsync(token);
    }

    /// <summary>
    /// Every shown path returns null. A successful refresh only updates the auth provider's
    /// session, and the fresh token is read from the provider on the next connect. Errors are
    /// logged at Debug level and do not sign the user out.
    /// </summary>
    private async Task<string?> TryRefreshTokenAsync(string oldToken)
    {
        try
        {
            CustomAuthStateProvider? authProvider = _serviceProvider.GetRequiredService<AuthenticationStateProvider>() as CustomAuthStateProvider;
            if (authProvider == null || !await authProvider.CanAttemptRefreshAsync())
            {
                return null;
            }

            // The version is captured before the request. If it changes while the request is in
            // flight, another refresh finished first and this response is discarded.
            long refreshVersion = authProvider.RefreshVersion;
            IAuthApi authApi = _serviceProvider.GetRequiredService<IAuthApi>();
            Refit.ApiResponse<AuthResponse> response = await authApi.RefreshAsync(new TokenApiModel(string.Empty, string.Empty));
            if (authProvider.RefreshVersion != refreshVersion)
            {
                return null;
            }
            // Checked again after the await, because whether a refresh may proceed can change
            // while the request is running.
            if (!await authProvider.CanAttemptRefreshAsync())
            {
                return null;
            }
            
            if (response.IsSuccessStatusCode && response.Content != null)
            {
                // The provider is updated with the new expiry, and then its state-change
                // notification is raised so auth-dependent UI refreshes.
                await authProvider.NotifySessionRefreshedAsync(response.Content.ExpiresIn);
                authProvider.NotifyStateChanged();
                // Próxima chamada SignalR pegará o token novo do provider.
                return null;
            }
            // Refresh falhou — não desloga o usuário.
        }
        catch (Exception ex)
        {
            _logFalhaRenovarToken(_logger, ex);
        }
        return null;
    }

    /// <summary>
    /// Never throws because of a failed connection: timeouts, 401 responses and other errors are
    /// logged and swallowed, and the field keeps the unstarted connection.
    /// </summary>
    public async Task StartAsync()
    {
        if (Volatile.Read(ref _disposed) != 0)
        {
            return;
        }

        // Evita race condition - só uma conexão é criada por vez.
        await _connectionGate.WaitAsync();
        try
        {
            // Checked a second time after the gate is acquired, because DisposeAsync may have run
            // while this call was waiting.
            if (Volatile.Read(ref _disposed) != 0)
            {
                return;
            }

            // An unauthenticated user gets no connection at all. The pending joins stay stored for
            // a later StartAsync.
            AuthenticationState authState = await _serviceProvider.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();
            if (authState.User.Identity?.IsAuthenticated != true)
            {
                _logSemTokenValido(_logger, default);
                return;
            }

            // Verifica se já está conectado
            if (_hubConnection != null && _hubConnection.State == HubConnectionState.Connected)
            {
                _logJaConectado(_logger, default);
                return;
            }

            // Se existe mas está desconectado, recria
            if (_hubConnection != null)
            {
                // The old connection is disposed before a new one is built, so its registered
                // handlers cannot raise events alongside the new connection's handlers.
                _logConexaoExiste(_logger, _hubConnection.State, default);
                await _hubConnection.DisposeAsync();
            }

            // Handlers are registered before StartAsync so that messages sent right after the
            // connection opens are not missed.
            _hubConnection = BuildHubConnection();
            RegisterHandlers(_hubConnection);
            RegisterLifecycleHandlers(_hubConnection);

            try
            {
                await _hubConnection.StartAsync();
                _logConectadoSucesso(_logger, default);
                // Runs while the gate is still held, so the pending joins go to this new
                // connection and not to one created by a racing call.
                await ProcessPendingJoinsAsync();
            }
            catch (OperationCanceledException)
            {
                _logTimeoutConexao(_logger, default);
                // Conexão não estabelecida — a UI continua funcionando.
            }
            catch (Exception ex)
            {
                // A 401 is recognised only by the text of the exception message. In that case the
                // user is neither stopped nor logged out.
                if (ex.Message.Contains("401") || ex.Message.Contains("Unauthorized"))
                {
                    _logNaoAutorizado(_logger, default);
                    // NÃO faz StopAsync/Logout.
                }
                else
                {
                    _logErroConectar(_logger, ex);
                }
            }
        }
        finally
        {
            _connectionGate.Release();
        }
    }

    /// <summary>
    /// Automatic reconnect tries up to six times, after 0, 2, 5, 10, 30 and 60 seconds. When those
    /// attempts run out, the client raises Closed with an error, which starts the manual retry in
    /// RegisterLifecycleHandlers.
    /// </summary>
    private HubConnection BuildHubConnection()
    {
        return new HubConnectionBuilder()
            .WithUrl(_hubUrl, options =>
            {
                options.AccessTokenProvider = GetValidTokenAsync;
            })
            .WithAutomaticReconnect(new[]
            {
                TimeSpan.Zero,
                TimeSpan.FromSeconds(2),
                TimeSpan.FromSeconds(5),
                TimeSpan.FromSeconds(10),
                TimeSpan.FromSeconds(30),
                TimeSpan.FromSeconds(60)
            })
            .Build();
    }

    /// <summary>
    /// The hub method names must match the names the server sends exactly.
    /// SchedulesChanged/ReceiveSchedulesChanged and ContactsChanged/ReceiveContactsChanged each
    /// raise the same event, so either name from the server works.
    /// </summary>
    private void RegisterHandlers(HubConnection hub)
    {
        hub.On<PushBroadcastDto>("BroadcastProgressUpdated", broadcast =>
        {
            OnBroadcastUpdated?.Invoke(broadcast);
        });

        hub.On<string>("MessageStatusUpdated", payload =>
        {
            OnMessageStatusUpdated?.Invoke(payload);
        });

        hub.On<string>("WhatsAppStatusUpdated", payload =>
        {
            OnWhatsAppStatusUpdated?.Invoke(payload);
        });

        hub.On<UserDashboardStatsDto>("UserDashboardStatsUpdated", stats =>
        {
            _logDashboardStatsRecebido(_logger, default);
            OnUserDashboardStatsUpdated?.Invoke(stats);
        });

        hub.On<AdminDashboardDto>("AdminDashboardUpdated", dashboard =>
        {
            OnAdminDashboardUpdated?.Invoke(dashboard);
        });

        hub.On("ForceLogout", () =>
        {
            _logForceLogoutRecebido(_logger, default);
            OnForceLogout?.Invoke();
        });

        hub.On("RoleChanged", () =>
        {
            _logRoleChangedRecebido(_logger, default);
            OnRoleChanged?.Invoke();
        });

        hub.On("SchedulesChanged", () =>
        {
            _logSchedulesChangedRecebido(_logger, default);
            OnSchedulesChanged?.Invoke();
        });

        // Também aceita "ReceiveSchedulesChanged" por compatibilidade
        hub.On("ReceiveSchedulesChanged", () =>
        {
            _logSchedulesChangedRecebido(_logger, default);
            OnSchedulesChanged?.Invoke();
        });

        hub.On("ReceiveContactsChanged", () =>
        {
            _logContactsChangedRecebido(_logger, default);
            OnContactsChanged?.Invoke();
        });

        // Consultas: mutação de consulta
        hub.On("ReceiveAppointmentsChanged", () =>
        {
            OnAppointmentsChanged?.Invoke();
        });

        // Também aceita "ContactsChanged"
        hub.On("ContactsChanged", () =>
        {
            _logContactsChangedRecebido(_logger, default);
            OnContactsChanged?.Invoke();
        });

        hub.On("ProxySyncCompleted", () =>
        {
            _logProxySyncCompletedRecebido(_logger, default);
            OnProxySyncCompleted?.Invoke();
        });

        hub.On<ProxyFailureAlertDto>("ProxyFailureAlert", alert =>
        {
            // FailedMessagesLastMinute is read from the payload only for logging. The whole alert
            // is passed on unchanged.
            _logProxyFailureAlertRecebido(_logger, alert.FailedMessagesLastMinute, default);
            OnProxyFailureAlert?.Invoke(alert);
        });

        hub.On<string>("ReceiveNewVersion", version =>
        {
            _logNovaVersaoDisponivel(_logger, version, default);
            OnNewVersionAvailable?.Invoke(version);
        });
    }

    private void RegisterLifecycleHandlers(HubConnection hub)
    {
        hub.Reconnecting += _ =>
        {
            _logReconectando(_logger, default);
            return Task.CompletedTask;
        };

        // The dashboard groups are joined again before OnReconnected fires, because the server
        // tracks group membership per connection. This runs outside the gate.
        hub.Reconnected += async _ =>
        {
            _logReconectado(_logger, default);
            // Re-entra nos grupos de dashboard pendentes após reconectar.
            await ProcessPendingJoinsAsync();
            OnReconnected?.Invoke();
        };

        // A null error means the connection was stopped on purpose, for example by StopAsync, so
        // it is not restarted. On an error, the handler waits 5 seconds and then calls StartAsync,
        // which returns at once if the service has been disposed or the user is no longer
        // authenticated.
        hub.Closed += async error =>
        {
            if (error == null)
            {
                _logConexaoFechadaGraceful(_logger, default);
            }
            else
            {
                _logConexaoFechadaErro(_logger, error);
                await Task.Delay(5000);

                try
                {
                    await StartAsync();
                }
                catch (Exception ex)
                {
                    _logFalhaReconectar(_logger, ex);
                }
            }
        };
    }

    /// <summary>
    /// The field is cleared before awaiting Stop, so concurrent SafeInvokeAsync and join calls see
    /// null instead of a connection that is closing. _disposed and the pending joins are left as
    /// they are, so a later StartAsync can connect and rejoin.
    /// </summary>
    public async Task StopAsync()
    {
        await _connectionGate.WaitAsync();
        try
        {
            if (_hubConnection != null)
            {
                HubConnection hub = _hubConnection;
                _hubConnection = null;
                await hub.StopAsync();
                await hub.DisposeAsync();
            }
        }
        finally
        {
            _connectionGate.Release();
        }
    }

    /// <summary>
    /// Uses the default hyphenated Guid format. If the connection is not active the call is
    /// silently skipped and is not queued for a later start, unlike the dashboard joins.
    /// </summary>
    public async Task JoinGroupAsync(Guid broadcastId)
    {
        await SafeInvokeAsync(hub => hub.InvokeAsync("JoinBroadcastGroup", broadcastId.ToString()));
    }

    public async Task LeaveGroupAsync(Guid broadcastId)
    {
        await SafeInvokeAsync(hub => hub.InvokeAsync("LeaveBroadcastGroup", broadcastId.ToString()));
    }

    /// <summary>
    /// The request is recorded before the connection state is checked, so a later start or
    /// reconnect still joins the group. Only the latest user id is kept, formatted as 32 hex digits
    /// with no hyphens.
    /// </summary>
    public async Task JoinUserDashboardAsync(Guid userId)
    {
        string userIdStr = userId.ToString("N");
        _pendingUserDashboard = userIdStr;
        _logJoinUserDashboard(_logger, userIdStr, default);
        if (_hubConnection != null && _hubConnection.State == HubConnectionState.Connected)
        {
            await SafeInvokeAsync(hub => hub.InvokeAsync("JoinUserDashboard", userIdStr));
        }
        // Se não está conectado, a queue será processada no StartAsync/Reconnected
    }

    public async Task JoinAdminDashboardAsync()
    {
        _pendingAdminDashboard = true;
        if (_hubConnection != null && _hubConnection.State == HubConnectionState.Connected)
        {
            await SafeInvokeAsync(hub => hub.InvokeAsync("JoinAdminDashboard"));
        }
        // Se não está conectado, a queue será processada no StartAsync/Reconnected
    }

    /// <summary>
    /// Takes a local snapshot of the field so a concurrent Stop or Dispose cannot null it between
    /// the check and the call. Connecting or Reconnecting states pass the check; InvokeAsync then
    /// throws InvalidOperationException, which is swallowed. Other exceptions, such as errors
    /// reported by the server, reach the caller.
    /// </summary>
    private async Task SafeInvokeAsync(Func<HubConnection, Task> action)
    {
        try
        {
            HubConnection? hub = _hubConnection;
            if (hub != null && hub.State != HubConnectionState.Disconnected)
            {
                await action(hub);
            }
        }
        catch (ObjectDisposedException)
        {
            // HubConnection foi descartada enquanto tentávamos invocar - ignorar
        }
        catch (InvalidOperationException)
        {
            // Conexão fechada durante a invocação - ignorar (reconexão automática cuidará do resto)
        }
    }

    /// <summary>
    /// Called after a successful start and after an automatic reconnect. Each lambda reads the
    /// field when it runs, so a user id set in the meantime is the one that gets sent.
    /// </summary>
    private async Task ProcessPendingJoinsAsync()
    {
        if (_hubConnection == null)
        {
            return;
        }

        _logProcessPendingJoins(_logger, _pendingUserDashboard != null, _pendingAdminDashboard, default);
        if (_pendingUserDashboard != null)
        {
            await SafeInvokeAsync(hub => hub.InvokeAsync("JoinUserDashboard", _pendingUserDashboard));
        }

        if (_pendingAdminDashboard)
        {
            await SafeInvokeAsync(hub => hub.InvokeAsync("JoinAdminDashboard"));
        }
    }

    /// <summary>
    /// Waits on the gate so that a StartAsync already in progress finishes before the connection is
    /// taken away. The Interlocked exchange makes a second call a no-op, and StartAsync's Volatile
    /// reads then see the flag and stop early.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await _connectionGate.WaitAsync();
        try
        {
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
            {
                return;
            }

            HubConnection? hub = _hubConnection;
            _hubConnection = null;
            if (hub != null)
            {
                await hub.DisposeAsync();
            }
        }
        finally
        {
            _connectionGate.Release();
        }
        GC.SuppressFinalize(this);
    }
}
