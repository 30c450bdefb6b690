using System.Net.Http.Json;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Représente un proxy dans la liste de sélection pour une instance
/// </summary>
public record ProxySelectionDto(
    Guid Id,
    string ProxyAddress,
    int ProxyPort,
    string Protocol,
    string CountryCode,
    string CityName,
    bool IsActive,
    int InstanceCount
);

/// <summary>
/// Résultat d'une sélection de proxy
/// </summary>
public record ProxySelectionResult(
    Guid ProxyId,
    bool ForceReconnect
);
