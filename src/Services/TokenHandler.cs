/*
 * Attaches the bearer token and the Accept-Language header to outgoing requests and keeps the
 * session alive around them. Before sending, it may refresh the access cookie early. After a 401
 * it either retries with a token that another request has already obtained, or calls the refresh
 * endpoint itself and retries once. A static semaphore serializes refreshes across all handler
 * instances. The provider's RefreshVersion and SessionVersion are captured before each await, so a
 * later step can tell whether another request changed the session in the meantime.
 */
using System.Net;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class TokenHandler : DelegatingHandler
{
    /// <summary>
    /// Static, so all handler instances share one gate. It is held during the early refresh and
    /// during all of the 401 handling, which lets only one refresh run at a time.
    /// </summary>
    private static readonly SemaphoreSlim RefreshGate = new(1, 1);

    // LoggerMessage delegates pré-compilados para performance
    private static readonly Action<ILogger, Exception?> _logTentandoRenovarToken =
        LoggerMessage.Define(
            LogLevel.Information,
            new EventId(0),
            "Tentando renovar token de acesso...");

    private static readonly Action<ILogger, string, Exception?> _logTokenRenovadoSucesso =
        LoggerMessage.Define<string>(
            LogLevel.Information,
            new EventId(0),
            "Token renovado com sucesso. Novo expiry em: {Expiry}");

    private static readonly Action<ILogger, HttpStatusCode?, Exception?> _logFalhaRenovarToken =
        LoggerMessage.Define<HttpStatusCode?>(
            LogLevel.Warning,
            new EventId(0),
            "Falha ao renovar token: {StatusCode}. Forçando logout.");

    private static readonly Action<ILogger, Exception?> _logErroRenovarToken =
        LoggerMessage.Define(
            LogLevel.Error,
            new EventId(0),
            "Erro ao renovar token de acesso");

    private static readonly Action<ILogger, Exception?> _logTokensAusentes =
        LoggerMessage.Define(
            LogLevel.Warning,
            new EventId(0),
            "Token ou refresh token ausentes. Forçando logout.");

    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger<TokenHandler> _logger;

    public TokenHandler(IServiceProvider serviceProvider, ILogger<TokenHandler> logger)
    {
        _serviceProvider = serviceProvider;
        _logger = logger;
    }

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        // Resolved on each request. The as cast yields null if the registered provider is another
        // type; then no token is sent, no refresh is tried, and a 401 only logs the missing-token
        // message.
        var authProvider = _serviceProvider.GetRequiredService<AuthenticationStateProvider>() as CustomAuthStateProvider;

        // Verificar se é um endpoint de autenticação
        var requestPath = request.RequestUri?.AbsolutePath;
        // Paths are matched by substring, so /api/v1/auth/me counts as both an auth endpoint and a
        // profile endpoint and still gets refreshes, while /api/v1/auth/login gets none. /oidc/
        // paths are skipped only for the early refresh.
        var isAuthenticationEndpoint = requestPath?.Contains("/auth/", StringComparison.OrdinalIgnoreCase) == true;
        var isProfileEndpoint = requestPath?.EndsWith("/auth/me", StringComparison.OrdinalIgnoreCase) == true;
        var isOidcEndpoint = requestPath?.Contains("/oidc/", StringComparison.OrdinalIgnoreCase) == true;

        var proactiveRefreshRejected = false;

        if (authProvider != null && (!isAuthenticationEndpoint || isProfileEndpoint) && !isOidcEndpoint)
        {
            proactiveRefreshRejected = await TryRefreshBeforeExpiryAsync(
                authProvider,
                cancellationToken);
        }

        var token = authProvider?.AccessToken;
        // Snapshot taken before sending. A different value later means another request refreshed
        // or replaced the session while this one was in flight.
        var refreshVersion = authProvider?.RefreshVersion ?? 0;

        if (!string.IsNullOrEmpty(token))
        {
            // Surrounding double quotes are stripped, so a stored "abc" is sent as Bearer abc.
            token = token.Trim('"');
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        var languageService = _serviceProvider.GetService<LanguageService>();
        if (languageService != null)
        {
            request.Headers.AcceptLanguage.Add(
                new StringWithQualityHeaderValue(languageService.CurrentLanguage));
        }

        var response = await base.SendAsync(request, cancellationToken);

        // The refresh endpoint already refused this session and nothing has refreshed it since, so
        // a 401 here ends the session without another refresh attempt.
        if (response.StatusCode == HttpStatusCode.Unauthorized && proactiveRefreshRejected && authProvider != null
            && authProvider.RefreshVersion == refreshVersion)
        {
            await authProvider.NotifyUserLogout(sessionEnded: true);
            return response;
        }

        // Se retornou 401 e NÃO é endpoint de autenticação (exceto /auth/me), tenta renovar o token
        if (response.StatusCode == HttpStatusCode.Unauthorized
            && (!isAuthenticationEndpoint || isProfileEndpoint))
        {
            var notifyAuthenticated = false;
            // Waits behind any refresh in progress and then re-reads the provider, so concurrent
            // 401s don't each call the refresh endpoint.
            await RefreshGate.WaitAsync(cancellationToken);

            try
            {
                var latestToken = authProvider?.AccessToken?.Trim('"');

                // Another request refreshed while this one waited, so the request is retried with
                // the provider's current token instead of refreshing again.
                if (authProvider != null && authProvider.RefreshVersion != refreshVersion)
                {
                    return await RetryAfterSessionChangeAsync(
                        request,
                        response,
                        authProvider,
                        cancellationToken);
                }

                // The refresh version is unchanged but the token differs and is not empty, so the
                // 401 was for a stale token and a retry is enough.
                if (latestToken != token && !string.IsNullOrEmpty(latestToken))
                {
                    return await RetryRequestAsync(request, response, latestToken, cancellationToken);
                }

                if (authProvider != null)
                {
                    // When the provider disallows a refresh, the original 401 is returned as is
                    // and no logout happens.
                    if (!await authProvider.CanAttemptRefreshAsync())
                    {
                        return response;
                    }

                    try
                    {
                        var authApi = _serviceProvider.GetRequiredService<IAuthApi>();

                        // Chamar endpoint de renovação de token
                        // O refresh token será enviado automaticamente no cookie
                        // O backend validará o refresh token do cookie e gerará novos tokens
                        // Usamos um token vazio pois o backend vai usar o refresh token do cookie
                        _logTentandoRenovarToken(_logger, null);

                        var refreshResponse = await authApi.RefreshAsync(new TokenApiModel(string.Empty, string.Empty));

                        // The session changed during the refresh call, so this refresh response is
                        // not applied. The request is retried with whatever the provider now
                        // holds, if the provider still allows it.
                        if (authProvider.RefreshVersion != refreshVersion)
                        {
                            return await RetryAfterSessionChangeAsync(
                                request,
                                response,
                                authProvider,
                                cancellationToken);
                        }

                        if (refreshResponse.IsSuccessStatusCode && refreshResponse.Content != null)
                        {
                            await authProvider.NotifySessionRefreshedAsync(refreshResponse.Content.ExpiresIn);
                            // ExpiresIn is in seconds; a value of 900 logs a UTC time 15 minutes
                            // from now.
                            _logTokenRenovadoSucesso(_logger, DateTime.UtcNow.AddSeconds(refreshResponse.Content.ExpiresIn).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), null);

                            // Retentar requisição original
                            response = await RetryRequestAsync(request, response, null, cancellationToken);
                            // Raised only after the gate is released, and never for /auth/me or
                            // for a failed retry.
                            notifyAuthenticated = !isProfileEndpoint && response.IsSuccessStatusCode;
                        }
                        else
                        {
                            _logFalhaRenovarToken(_logger, refreshResponse.StatusCode, null);
                            // Só marca a sessão como expirada quando o backend responde 401 ao refresh.
                            await authProvider.NotifyUserLogout(
                                sessionEnded: refreshResponse.StatusCode == HttpStatusCode.Unauthorized);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logErroRenovarToken(_logger, ex);

                        // Another flow changed the session while this one failed, so that state
                        // stands and the original 401 is returned without a logout.
                        if (authProvider.RefreshVersion != refreshVersion)
                        {
                            return response;
                        }

                        // Exceção inesperada (erro de rede etc.): logout imediato.
                        await authProvider.NotifyUserLogout(sessionEnded: false);
                    }
                }
                else
                {
                    // Reached only when the provider is not a CustomAuthStateProvider.
                    _logTokensAusentes(_logger, null);
                }
            }
            finally
            {
                RefreshGate.Release();
            }

            if (notifyAuthenticated)
            {
                authProvider?.NotifyStateChanged();
            }
        }

        return response;
    }

    /// <summary>
    /// Refreshes the access cookie ahead of expiry when the provider asks for it, and returns true
    /// only when the refresh endpoint answered 401. The condition is checked before taking the
    /// gate, which skips the wait in the common case, and again after taking it, because a request
    /// that held the gate may already have refreshed. A successful refresh updates the provider and
    /// returns false; other status codes and exceptions defer the next attempt.
    /// </summary>
    private async Task<bool> TryRefreshBeforeExpiryAsync(
        CustomAuthStateProvider authProvider,
        CancellationToken cancellationToken)
    {
        if (!await authProvider.ShouldRenewAccessCookieAsync(checkSharedLease: true))
        {
            return false;
        }

        await RefreshGate.WaitAsync(cancellationToken);

        try
        {
            if (!await authProvider.ShouldRenewAccessCookieAsync(checkSharedLease: true))
            {
                return false;
            }

            // Both values are compared after the call. If either one moved, another flow changed
            // the session and this result is dropped.
            var sessionVersion = authProvider.SessionVersion;
            var refreshVersion = authProvider.RefreshVersion;

            try
            {
                var authApi = _serviceProvider.GetRequiredService<IAuthApi>();
                var refreshResponse = await authApi.RefreshAsync(new TokenApiModel(string.Empty, string.Empty));

                if (authProvider.SessionVersion != sessionVersion
                    || authProvider.RefreshVersion != refreshVersion)
                {
                    return false;
                }

                if (refreshResponse.IsSuccessStatusCode && refreshResponse.Content != null)
                {
                    await authProvider.NotifySessionRefreshedAsync(refreshResponse.Content.ExpiresIn);
                    return false;
                }

                if (refreshResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    authProvider.RejectProactiveRefresh();
                    return true;
                }

                authProvider.DeferProactiveRefresh();
            }
            catch (Exception) when (!cancellationToken.IsCancellationRequested)
            {
                authProvider.DeferProactiveRefresh();
            }

            return false;
        }
        finally
        {
            RefreshGate.Release();
        }
    }

    /// <summary>
    /// Used when another request has already refreshed. It retries with the provider's token only
    /// if the provider still allows a refresh; otherwise it returns the original 401.
    /// </summary>
    private async Task<HttpResponseMessage> RetryAfterSessionChangeAsync(
        HttpRequestMessage request,
        HttpResponseMessage response,
        CustomAuthStateProvider authProvider,
        CancellationToken cancellationToken)
    {
        if (!await authProvider.CanAttemptRefreshAsync())
        {
            return response;
        }

        return await RetryRequestAsync(
            request,
            response,
            authProvider.AccessToken,
            cancellationToken);
    }

    /// <summary>
    /// Re-sends the same request message down the pipeline with the bearer header replaced or
    /// removed. The rejected response is disposed only after the retry has returned.
    /// </summary>
    private async Task<HttpResponseMessage> RetryRequestAsync(
        HttpRequestMessage request,
        HttpResponseMessage response,
        string? token,
        CancellationToken cancellationToken)
    {
        request.Headers.Authorization = string.IsNullOrWhiteSpace(token)
            ? null
            : new AuthenticationHeaderValue("Bearer", token.Trim('"'));

        var retriedResponse = await base.SendAsync(request, cancellationToken);
        response.Dispose();
        return retriedResponse;
    }
}
