namespace SendMessageManagerFrontend.Services;

using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// DTO representující status proxy v admin panelu.
/// </summary>
/// <param name="Enabled">Zda je proxy povoleno.</param>
/// <param name="ActiveInstances">Počet aktivních proxy instancí.</param>
/// <param name="TotalBytesSentToday">Celkový počet bajtů odeslaných dnes.</param>
/// <param name="TotalBytesSent">Celkový počet bajtů odeslaných celkem.</param>
/// <param name="TotalMessagesToday">Celkový počet odeslaných zpráv dnes.</param>
/// <param name="TotalMessages">Celkový počet odeslaných zpráv celkem.</param>
/// <param name="WebshareBandwidthUsed">Využitý traffic u Webshare v bajtech.</param>
/// <param name="WebshareBandwidthLimit">Traffic limit u Webshare v bajtech.</param>
/// <param name="WebshareBandwidthProjected">Projektovaný traffic u Webshare v bajtech.</param>
/// <param name="WebshareRequestsTotal">Celkový počet requestů na Webshare API dnes.</param>
/// <param name="WebshareRequestsSuccessful">Počet úspěšných requestů na Webshare API dnes.</param>
/// <param name="WebshareRequestsFailed">Počet neúspěšných requestů na Webshare API dnes.</param>
/// <param name="WebshareProxiesUsed">Počet použitých proxy z Webshare dnes.</param>
/// <param name="WebshareErrorReasons">Chybové důvody z Webshare API.</param>
public record ProxyAdminStatusDto(
    bool Enabled,
    int ActiveInstances,
    long TotalBytesSentToday,
    long TotalBytesSent,
    int TotalMessagesToday,
    int TotalMessages,
    long WebshareBandwidthUsed,
    long WebshareBandwidthLimit,
    long WebshareBandwidthProjected,
    int WebshareRequestsTotal,
    int WebshareRequestsSuccessful,
    int WebshareRequestsFailed,
    int WebshareProxiesUsed,
    List<WebshareErrorReasonDto> WebshareErrorReasons
);

/// <summary>
/// DTO pro chybový důvod z Webshare API.
/// </summary>
public record WebshareErrorReasonDto(
    [property: JsonPropertyName("reason")] string Reason,
    [property: JsonPropertyName("count")] int Count
);
