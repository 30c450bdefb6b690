/*
 * Describes a proxy pool listing, with ProxyPoolDto holding ProxyPoolItemDto entries and count
 * fields. All properties are init-only, so values are fixed once the object is created or
 * deserialized.
 */
using System;
using System.Collections.Generic;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// DTO representující jednu položku v proxy poolu.
/// </summary>
public record ProxyPoolItemDto
{
    public Guid Id { get; init; }
    public string ProxyAddress { get; init; } = string.Empty;
    public int ProxyPort { get; init; }
    public string CountryCode { get; init; } = string.Empty;
    public string CityName { get; init; } = string.Empty;
    public bool IsActive { get; init; }
    public int FailureCount { get; init; }
    public int InstanceCount { get; init; }
}

/// <summary>
/// DTO representující proxy pool.
/// </summary>
public record ProxyPoolDto
{
    /// <summary>
    /// Defaults to an empty list, so Proxies is non-null when no entries are given. The counts
    /// below are separate values and are not computed from this list.
    /// </summary>
    public List<ProxyPoolItemDto> Proxies { get; init; } = [];
    public int TotalCount { get; init; }
    public int ActiveCount { get; init; }
    public int InactiveCount { get; init; }
}
