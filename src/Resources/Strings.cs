using Microsoft.Extensions.Localization;

namespace SendMessageManagerFrontend.Resources;

/// <summary>
/// Marker type for localized strings.
/// Resources are located in Resources/Strings.[culture].resx
/// </summary>
public sealed class Strings
{
    // Marker type - resources are loaded from Strings.resx and Strings.{culture}.resx
    private Strings() { }
}
