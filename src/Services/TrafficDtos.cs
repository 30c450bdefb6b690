/*
 * Positional records holding per-user traffic totals, the proxy assigned to each named instance
 * with its user and phone number, and a proxy's address, location and active flag.
 */
using System.Net.Http.Json;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// BytesSent is a long, so byte totals beyond the int range fit, while MessagesSent stays an int.
/// </summary>
public record UserTrafficDto(
    Guid UserId,
    string UserName,
    long BytesSent,
    int MessagesSent
);

public record InstanceProxyAssignmentDto(
    string InstanceName,
    Guid ProxyId,
    string ProxyAddress,
    int ProxyPort,
    string CountryCode,
    string UserName,
    string PhoneNumber
);

/// <summary>
/// Same fields as ProxySelectionDto, without InstanceCount.
/// </summary>
public record ProxyDto(
    Guid Id,
    string ProxyAddress,
    int ProxyPort,
    string Protocol,
    string CountryCode,
    string CityName,
    bool IsActive
);
