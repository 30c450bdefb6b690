using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Serviço para gerenciar detecção de atualizações na aplicação
/// </summary>
public class VersionService
{
    private static readonly Action<ILogger, Exception?> LogVersionFailure =
        LoggerMessage.Define(
            LogLevel.Debug,
            new EventId(3102),
            "Version manifest lookup did not complete");

    private readonly ILogger<VersionService> _logger;
    private readonly HttpClient _httpClient;
    private readonly ILocalStorageService _localStorage;
    private string? _lastServerVersion;
    private string? _currentServerVersion;

    /// <summary>
    /// Versão local atual
    /// </summary>
    public string? LocalVersion => _localVersion;
    
    /// <summary>
    /// Versão local formatada para exibição (ex: v2026.02.05-254718)
    /// </summary>
    public string DisplayVersion => FormatVersion(_localVersion);
    
    /// <summary>
    /// "dev" disables update detection until version.json supplies a value.
    /// </summary>
    private string? _localVersion = "dev"; // Valor inicial, será atualizado via version.json

    public VersionService(HttpClient httpClient, ILocalStorageService localStorage, ILogger<VersionService> logger)
    {
        _logger = logger;
        _httpClient = httpClient;
        _localStorage = localStorage;
    }
    
    /// <summary>
    /// Inicializa a versão local customizada (chamar no startup do app)
    /// </summary>
    public async Task InitializeAsync()
    {
        try
        {
            // Relative path, so it resolves against the HttpClient BaseAddress; a non-success
            // status or an empty version leaves the current value.
            var response = await _httpClient.GetAsync("version.json");
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();
                var versionInfo = JsonSerializer.Deserialize<VersionFile>(json);
                if (versionInfo != null && !string.IsNullOrEmpty(versionInfo.Version))
                {
                    _localVersion = versionInfo.Version;
                }
            }
        }
        catch
        {
            // Any failure, including malformed JSON, keeps the current local version.
            LogVersionFailure(_logger, null);
            // Se falhar, mantém o valor padrão
        }
    }






    /// <summary>
    /// Obtém a versão do servidor via endpoint /api/v1/version (Idioma Neutro)
    /// </summary>
    public async Task<string?> GetServerVersionAsync()
    {
        try
        {
            // Endpoint dedicado que retorna a versão definida na compilação do backend
            var response = await _httpClient.GetFromJsonAsync<VersionResponse>("api/v1/version");
            // Null means the version is unknown, and NeedsUpdateAsync then reports no update.
            return response?.Version;
        }
        catch
        {
            // Endpoint unreachable (backend not deployed with version endpoint yet)
            // Fail silently - version check is informational only
            return null;
        }
    }

    /// <summary>
    /// Obtém a última versão conhecida do servidor
    /// </summary>
    public string? CurrentServerVersion => _currentServerVersion;

    /// <summary>
    /// Verifica se há uma nova versão disponível (Assíncrono)
    /// Salva a versão no LocalStorage para persistir entre sessões
    /// </summary>
    public async Task<bool> NeedsUpdateAsync(string? serverVersion = null)
    {
        // Se não passou versão, busca do servidor
        serverVersion ??= await GetServerVersionAsync();
        // Saved before the checks so CurrentServerVersion reflects the latest lookup even when no
        // update is reported.
        _currentServerVersion = serverVersion;

        // Validação inicial: Backend precisa responder
        if (string.IsNullOrEmpty(_currentServerVersion)) return false;
        
        // Validação: Não atualizar em dev/localhost
        if (string.IsNullOrEmpty(_localVersion) || _localVersion == "dev") return false;

        // Validação principal: Versão local diferente da servidor
        if (_localVersion == _currentServerVersion) return false;

        // Carregar do localStorage (Async!)
        try
        {
            // The stored value keeps the prompt from reappearing for the same server version after
            // a reload.
            _lastServerVersion = await _localStorage.GetItemAsStringAsync("_lastKnownServerVersion");
        }
        catch
        {
            // If storage cannot be read, it is treated as empty, so the prompt is shown.
            _lastServerVersion = null;
        }

        // Validação de "Já Notificado":
        // Se a versão nova é a mesma que já notificamos, não incomoda de novo.
        if (_lastServerVersion == _currentServerVersion) return false;

        // Nova versão detectada!
        // Atualiza a última versão conhecida do servidor
        _lastServerVersion = _currentServerVersion;
        
        // E salva no storage para lembrar no próximo F5 (para não ficar notificando em loop se ele cancelar)
        try 
        {
            // Only one notification is given per server version, even when the user dismisses it.
            await _localStorage.SetItemAsStringAsync("_lastKnownServerVersion", _currentServerVersion);
        }
        catch
        {
            // Ignora falha no storage - não impede notificação atual
        }
        
        // True only when the versions differ, the local one is not "dev", and this server version
        // has not been recorded yet.
        return true;
    }

    /// <summary>
    /// Atualiza a versão conhecida do servidor (chamar após usuário confirmar update)
    /// </summary>
    public async Task SetServerVersionAsync(string version)
    {
        _lastServerVersion = version;
        // Unlike NeedsUpdateAsync, a storage failure here propagates to the caller.
        await _localStorage.SetItemAsStringAsync("_lastKnownServerVersion", version);
    }
    
    /// <summary>
    /// Define a versão local
    /// </summary>
    public void SetLocalVersion(string version)
    {
        _localVersion = version;
    }
    
    /// <summary>
    /// Formata a versão para exibição (ex: 20260205.254718 -> v2026.02.05-254718)
    /// </summary>
    private static string FormatVersion(string? version)
    {
        if (string.IsNullOrEmpty(version) || version == "dev")
            return "vdev";
        
        // Formato Custom: AAAAMMDD.HHMMSS -> vAAAA.MM.DD-HHMMSS
        // Exemplo: 20260205.254718 -> v2026.02.05-254718
        if (version.Length == 15 && version[8] == '.')
        {
            var year = version.Substring(0, 4);
            var month = version.Substring(4, 2);
            var day = version.Substring(6, 2);
            var time = version.Substring(9, 6);
            return $"v{year}.{month}.{day}-{time}";
        }
        
        // Formato SemVer: 1.0.0 -> v1.0.0
        return version.StartsWith('v') ? version : $"v{version}";
    }
    
    // Classes auxiliares para desserialização
    private sealed record VersionFile([property: JsonPropertyName("version")] string? Version);
    
    private sealed record VersionResponse([property: JsonPropertyName("version")] string? Version);
}
