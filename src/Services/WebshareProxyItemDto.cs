/*
 * A positional record for one proxy entry, holding credentials, address and port, validity,
 * location and network details, and timestamps.
 */
namespace SendMessageManagerFrontend.Services;

public record WebshareProxyItemDto(
    string Id,
    string Username,
    string Password,
    string ProxyAddress,
    int Port,
    bool Valid,
    DateTime? LastVerification,
    string CountryCode,
    string CityName,
    string AsnName,
    int AsnNumber,
    bool HighCountryConfidence,
    DateTime CreatedAt);
