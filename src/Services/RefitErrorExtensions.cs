/*
 * Gives the response body for an ApiException, and null for other error types.
 */
using Refit;

namespace SendMessageManagerFrontend.Services;

public static class RefitErrorExtensions
{
    public static string? GetResponseContent(this ApiExceptionBase error)
    {
        return (error as ApiException)?.Content;
    }
}
