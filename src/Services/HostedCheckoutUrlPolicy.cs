/*
 * Accepts a checkout link only if it is an absolute https URI with a host that is not blank and no
 * user-info part; otherwise it sets checkoutUri to null and returns false.
 */
namespace SendMessageManagerFrontend.Services;

public static class HostedCheckoutUrlPolicy
{
    public static bool TryCreate(string? value, out Uri? checkoutUri)
    {
        if (Uri.TryCreate(value, UriKind.Absolute, out var uri)
            && string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
            && !string.IsNullOrWhiteSpace(uri.Host)
            && string.IsNullOrEmpty(uri.UserInfo))
        {
            checkoutUri = uri;
            return true;
        }

        checkoutUri = null;
        return false;
    }
}
