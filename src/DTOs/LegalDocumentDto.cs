/*
 * Records for a versioned, per-language terms and privacy document with SHA-256 hashes, and a
 * request that accepts it.
 */
namespace SendMessageManagerFrontend.DTOs
{
    public sealed record LegalDocumentDto(
        string Version,
        string Language,
        string TermsSha256,
        string PrivacySha256,
        string TermsHtml,
        string PrivacyHtml,
        bool IsPublished);

    /// <summary>
    /// Repeats the version, language and both hashes, but carries no HTML.
    /// </summary>
    public sealed record AcceptLegalDocumentsRequest(
        string Version,
        string Language,
        string TermsSha256,
        string PrivacySha256);
}
