/*
 * Renders a MudBlazor dialog, built in code with RenderTreeBuilder, that shows one message's
 * recipient, status, type, sent and delivered times, error, content and attachment.
 * BuildRenderTree hands two builder methods to the dialog's content and action slots. The content
 * builder composes rows through the static AddRow, AddBoldText and AddText helpers, and each
 * helper wraps its output in a region so nested sequence numbers can restart at zero. Dates go
 * through ToLocal, which uses the UserTimeZone parameter or else the zone fetched once in
 * OnInitializedAsync. Link-type content is split into plain and URL parts, and a non-expired
 * attachment is downloaded on click, with a spinner shown while the download runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using Microsoft.JSInterop;
using System.Net.Http;
using Blazored.LocalStorage;

namespace SendMessageManagerFrontend.Dialogs;

/// <summary>
/// Modal detallado de un mensaje enviado (SendMessage) con:
/// - Detalle Para/Estado/Tipo/Enviado en/Entregado en
/// - Contenido renderizando URLs como links clicleables
/// - Adjunto: si el archivo aún existe (no expiró) muestra un link que al
///   hacer click dispara la descarga. Si expiró, muestra el nombre del archivo
///   SIN link y un aviso de adjunto expirado.
/// </summary>
public class MessageDetailDialog : ComponentBase
{
    /// <summary>
    /// SVG path markup passed straight to MudIcon's Icon parameter in the attachment row.
    /// </summary>
    private const string AttachFileIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16.5 6v11.5c0 2.21-1.79 4-4 4s-4-1.79-4-4V5c0-1.38 1.12-2.5 2.5-2.5s2.5 1.12 2.5 2.5v10.5c0 .55-.45 1-1 1s-1-.45-1-1V6H10v9.5c0 1.38 1.12 2.5 2.5 2.5s2.5-1.12 2.5-2.5V5c0-2.21-1.79-4-4-4S7 2.79 7 5v12.5c0 3.04 2.46 5.5 5.5 5.5s5.5-2.46 5.5-5.5V6h-1.5z\"/>";

    /// <summary>
    /// Supplied by the enclosing MudDialog host; Close uses it to dismiss the dialog.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;

    /// <summary>
    /// Mensaje seleccionado (su detalle completo, incluyendo Attachment).
    /// </summary>
    [Parameter] public MessageDto? SelectedMessage { get; set; }

    /// <summary>
    /// Zona horaria del usuario logueado (resuelta en MainLayout desde el perfil).
    /// Null => se usa la resuelta por TimeZoneService al inicializar el componente.
    /// Determina si convertimos UTC->Local o no.
    /// </summary>
    [Parameter] public TimeZoneInfo? UserTimeZone { get; set; }

    /// <summary>
    /// Convierte el DateTime a la zona horaria del USUARIO LOGUEADO.
    /// Si UserTimeZone == null => usar la resuelta por TimeZoneService; si aún
    /// no se resolvió y el valor es UTC => se usa ToLocalTime(); en otro caso
    /// se devuelve sin convertir.
    /// </summary>
    private DateTime ToLocal(DateTime dt)
    {
        // The explicit parameter wins over the zone fetched at init. Both can be null on the first
        // render, because Blazor renders before OnInitializedAsync finishes awaiting.
        var tz = UserTimeZone ?? _resolvedTz;
        // Unspecified is treated as UTC when a zone is known. For example, 12:00 Unspecified with
        // a UTC-3 zone becomes 09:00. A Local value falls through and is returned unchanged.
        if (tz is not null && (dt.Kind == DateTimeKind.Utc || dt.Kind == DateTimeKind.Unspecified))
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dt, DateTimeKind.Utc), tz);
        // With no zone known, only UTC values are converted, using the browser or runtime local
        // zone. Unspecified values are shown as stored.
        if (dt.Kind == DateTimeKind.Utc) return dt.ToLocalTime();
        return dt;
    }

    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private HttpClient Http { get; set; } = null!;
    [Inject] private TimeZoneService TimeZoneService { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private ILocalStorageService LocalStorage { get; set; } = null!;

    /// <summary>
    /// Filled once at init; ToLocal reads it only when UserTimeZone is null.
    /// </summary>
    private TimeZoneInfo? _resolvedTz;

    protected override async Task OnInitializedAsync()
    {
        // Blazor re-renders when this await completes, so dates first shown with the fallback
        // logic are redrawn in the resolved zone.
        _resolvedTz = await TimeZoneService.GetUserTimeZoneAsync();
    }

    // ── Layout ──────────────────────────────────────────────────────────────

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Both slots receive method groups cast to RenderFragment. They are re-evaluated on every
        // render, so SelectedMessage and _downloadingAttachment are read fresh each time.
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "DialogContent", (RenderFragment)BuildDialogContent);
        builder.AddAttribute(2, "DialogActions", (RenderFragment)BuildDialogActions);
        builder.CloseComponent();
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        // The message is captured in a local so every nested lambda reads the same instance. A
        // null message leaves the content slot empty, but the Close action is still rendered.
        var message = SelectedMessage;
        if (message is null)
            return;

        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 3);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudDivider>(0);
            content.CloseComponent();

            AddRow(content, 1, row =>
            {
                AddBoldText(row, 0, L["RecipientLabel"]);
                AddText(row, 1, message.To, style: "font-family: monospace;");
            });

            AddRow(content, 2, row =>
            {
                AddBoldText(row, 0, L["StatusLabel"]);
                row.OpenComponent<MudChip<string>>(1);
                row.AddComponentParameter(2, "Size", Size.Small);
                row.AddComponentParameter(3, "Color", GetStatusColor(message.Status));
                row.AddComponentParameter(4, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, GetStatusLabel(message.Status))));
                row.CloseComponent();
            }, centered: true);

            AddRow(content, 3, row =>
            {
                AddBoldText(row, 0, L["TypeLabel"]);
                AddText(row, 1, message.MessageType.ToString());
            });

            // Optional rows are skipped entirely when their timestamp is missing. Their fixed
            // sequence numbers let the diff line up rows across renders either way.
            if (message.SentAt.HasValue)
            {
                AddRow(content, 4, row =>
                {
                    AddBoldText(row, 0, L["SentAt"]);
                    // ToLocal is applied before formatting with a fixed day/month/year pattern, so
                    // the output does not depend on the culture.
                    AddText(row, 1, ToLocal(message.SentAt.Value).ToString("dd/MM/yyyy HH:mm:ss"));
                });
            }

            if (message.DeliveredAt.HasValue)
            {
                AddRow(content, 5, row =>
                {
                    AddBoldText(row, 0, L["DeliveredAt"]);
                    AddText(row, 1, ToLocal(message.DeliveredAt.Value).ToString("dd/MM/yyyy HH:mm:ss"));
                });
            }

            // An alert appears only for a non-empty error text; whitespace-only text still
            // produces one.
            if (!string.IsNullOrEmpty(message.ErrorMessage))
            {
                content.OpenComponent<MudAlert>(6);
                content.AddComponentParameter(7, "Severity", Severity.Error);
                content.AddComponentParameter(8, "ChildContent", (RenderFragment)(alert => alert.AddContent(0, message.ErrorMessage)));
                content.CloseComponent();
            }

            content.OpenComponent<MudDivider>(9);
            content.CloseComponent();

            AddBoldText(content, 10, L["Content"]);

            content.OpenComponent<MudPaper>(11);
            content.AddComponentParameter(12, "Class", "pa-2");
            content.AddComponentParameter(13, "Elevation", 0);
            // pre-wrap keeps the content's own line breaks and spacing for both plain and
            // Link-type messages.
            content.AddComponentParameter(14, "Style", "white-space: pre-wrap;");
            content.AddComponentParameter(15, "ChildContent", (RenderFragment)BuildMessageContent);
            content.CloseComponent();

            // Sequence numbers 16–18 are used only in this branch. BuildAttachmentRow relies on
            // this check to dereference Attachment without testing it.
            if (message.Attachment is not null)
            {
                content.OpenComponent<MudDivider>(16);
                content.CloseComponent();

                AddBoldText(content, 17, L["Attachment"]);
                AddRow(content, 18, BuildAttachmentRow, centered: true);
            }
        }));
        builder.CloseComponent();
    }

    private void BuildMessageContent(RenderTreeBuilder builder)
    {
        // Called only from the content fragment, which returns early when SelectedMessage is null.
        var message = SelectedMessage!;
        // Only Link-type messages are scanned for URLs; every other type is rendered as raw text.
        if (message.MessageType != MessageType.Link)
        {
            builder.AddContent(0, message.Content);
            return;
        }

        // Each part reuses the same sequence numbers inside the loop, which Blazor allows for
        // repeated content.
        foreach (var part in GetLinkParts(message.Content))
        {
            if (!part.IsUrl)
            {
                AddText(builder, 1, part.Text, style: "display: inline; white-space: pre-wrap;");
                continue;
            }

            var href = EnsureHttpsUrl(part.Text);
            // A candidate that cannot be made into an https URL, such as the word "httpx", is
            // shown in the error colour instead of as a link.
            if (string.IsNullOrEmpty(href))
            {
                AddText(builder, 2, part.Text, style: "display: inline; color: var(--mud-palette-error);");
                continue;
            }

            builder.OpenComponent<MudLink>(3);
            builder.AddComponentParameter(4, "Href", href);
            builder.AddComponentParameter(5, "Target", "_blank");
            builder.AddComponentParameter(6, "Underline", Underline.Hover);
            builder.AddComponentParameter(7, "Style", "display: inline;");
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(link => link.AddContent(0, part.Text)));
            builder.CloseComponent();
        }
    }

    private void BuildAttachmentRow(RenderTreeBuilder builder)
    {
        var attachment = SelectedMessage!.Attachment!;

        builder.OpenComponent<MudIcon>(0);
        builder.AddComponentParameter(1, "Icon", AttachFileIcon);
        builder.AddComponentParameter(2, "Color", Color.Secondary);
        builder.CloseComponent();

        // An expired attachment shows its name without a link, followed by the expiry notice, and
        // offers no download.
        if (attachment.IsExpired)
        {
            AddText(builder, 3, attachment.OriginalFileName, typo: Typo.body2);
            AddText(builder, 4, L["AttachmentExpired"], typo: Typo.body2, color: Color.Surface);
            return;
        }

        // While a download is running, a spinner replaces the link, so the user cannot start
        // another download from the UI.
        if (_downloadingAttachment)
        {
            builder.OpenComponent<MudProgressCircular>(5);
            builder.AddComponentParameter(6, "Size", Size.Small);
            builder.AddComponentParameter(7, "Indeterminate", true);
            builder.AddComponentParameter(8, "Class", "mr-2");
            builder.CloseComponent();
            AddText(builder, 9, L["Downloading"], typo: Typo.body2);
            return;
        }

        builder.OpenComponent<MudLink>(10);
        // Binding the callback to this component makes Blazor re-render it while the handler
        // awaits and after it finishes, which is what shows and then hides the spinner.
        builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DownloadAttachment));
        builder.AddComponentParameter(12, "Underline", Underline.Hover);
        builder.AddComponentParameter(13, "Style", "cursor: pointer;");
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(link => link.AddContent(0, attachment.OriginalFileName)));
        builder.CloseComponent();

        // The size is FileSize divided by 1024, so for example 2048 bytes are shown as "(2 KB)".
        AddText(builder, 15, $"({attachment.FileSize / 1024} KB)", typo: Typo.body2);
    }

    private void BuildDialogActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(button => button.AddContent(0, (string)L["Close"])));
        builder.CloseComponent();
    }

    /// <summary>
    /// The region gives the caller one sequence slot and lets the inner numbering start at 0.
    /// AlignItems is set only when centered is true; otherwise MudStack's default applies.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment childContent, bool centered = false)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 2);
        if (centered)
            builder.AddComponentParameter(3, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(4, "ChildContent", childContent);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddBoldText(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(inner =>
        {
            inner.OpenElement(0, "b");
            inner.AddContent(1, text);
            inner.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Style, Typo and Color are added only when given, so MudText keeps its own defaults for the
    /// rest.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, string? text, string? style = null, Typo? typo = null, Color? color = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        if (style is not null)
            builder.AddComponentParameter(1, "Style", style);
        if (typo is not null)
            builder.AddComponentParameter(2, "Typo", typo.Value);
        if (color is not null)
            builder.AddComponentParameter(3, "Color", color.Value);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(inner => inner.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void Close()
    {
        // Closes the dialog as cancelled; the dialog returns no data.
        MudDialog.Cancel();
    }

    /// <summary>
    /// Set and cleared only by DownloadAttachment. BuildAttachmentRow reads it to pick between the
    /// spinner and the link.
    /// </summary>
    private bool _downloadingAttachment;

    /// <summary>
    /// Descarga el adjunto vía HttpClient (GET /api/v1/attachments/{id}/download).
    /// El Front recibe el archivo (bytes) y dispara la descarga en el browser
    /// mediante JS interop. Si el Server no lo devuelve, muestra un aviso.
    /// </summary>
    private async Task DownloadAttachment()
    {
        // Returns early if there is no attachment or a download is already running, which blocks
        // repeated clicks.
        if (SelectedMessage?.Attachment is null || _downloadingAttachment)
            return;

        _downloadingAttachment = true;
        try
        {
            // The path is relative, so it resolves against the injected HttpClient's BaseAddress.
            var response = await Http.GetAsync($"/api/v1/attachments/{SelectedMessage.Attachment.Id}/download");
            if (response.IsSuccessStatusCode)
            {
                // Leemos el archivo entero a memoria — que el browser dispare la descarga
                // sin problema aunque el HTTP call termine.
                var bytes = await response.Content.ReadAsByteArrayAsync();
                // Falls back to a generic binary type when the response has no Content-Type
                // header.
                var contentType = response.Content.Headers.ContentType?.MediaType ?? "application/octet-stream";

                // Passes the file name, media type and full byte array to the page's
                // downloadFileFromStream JavaScript function.
                await JS.InvokeVoidAsync("downloadFileFromStream", SelectedMessage.Attachment.OriginalFileName, contentType, bytes);
            }
            else
            {
                // Any non-success status, such as a 404 for a removed file, shows the same warning
                // as a transport failure.
                Snackbar.Add(L["AttachmentUnavailable"], Severity.Warning);
            }
        }
        catch (Exception ex) when (ex is HttpRequestException or JSException)
        {
            // Only HTTP and JS interop failures are caught here; any other exception propagates
            // after the finally block runs.
            Snackbar.Add(L["AttachmentUnavailable"], Severity.Warning);
        }
        finally
        {
            // Always cleared, even on failure, so the link returns on the next render.
            _downloadingAttachment = false;
        }
    }

    // ── Renderizar contenido con links clicleables ──────────────────────────

    private static List<ContentPart> GetLinkParts(string content)
    {
        var parts = new List<ContentPart>();
        var span = content.AsSpan();
        int lastIndex = 0;
        while (lastIndex < span.Length)
        {
            int httpIndex = -1;
            var relativeIndex = span[lastIndex..].IndexOf("http".AsSpan());
            if (relativeIndex >= 0)
                httpIndex = lastIndex + relativeIndex;

            if (httpIndex < 0)
            {
                // The rest of the text after the last URL becomes one plain part. Empty content
                // never enters the loop and yields an empty list.
                if (lastIndex < span.Length)
                    parts.Add(new ContentPart(span[lastIndex..].ToString(), false));
                break;
            }

            if (httpIndex > lastIndex)
                parts.Add(new ContentPart(span[lastIndex..httpIndex].ToString(), false));

            var urlEnd = httpIndex;
            // A URL runs until the next whitespace, so trailing punctuation such as a final period
            // stays part of it.
            while (urlEnd < span.Length && !char.IsWhiteSpace(span[urlEnd]))
                urlEnd++;

            parts.Add(new ContentPart(span[httpIndex..urlEnd].ToString(), true));
            lastIndex = urlEnd;
        }
        return parts;
    }

    /// <summary>
    /// One piece of split content: plain text or a candidate URL still to be checked by
    /// EnsureHttpsUrl.
    /// </summary>
    private sealed record ContentPart(string Text, bool IsUrl);

    private static string? EnsureHttpsUrl(string url)
    {
        if (string.IsNullOrWhiteSpace(url)) return null;
        url = url.Trim();
        if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            url = "https://" + url[7..];
        if (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            return null;
        if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
        {
            if (uri.Scheme == "https" || uri.Scheme == "http")
                return uri.AbsoluteUri;
        }
        return null;
    }

    /// <summary>
    /// Statuses outside the listed cases fall back to the enum name without localisation.
    /// </summary>
    private string GetStatusLabel(MessageStatus status) => status switch
    {
        MessageStatus.Pending => L["Pending"],
        MessageStatus.Queued => L["Queued"],
        MessageStatus.Sent => L["Sent"],
        MessageStatus.Delivered => L["Delivered"],
        MessageStatus.Read => L["Read"],
        MessageStatus.Failed => L["Failed"],
        _ => status.ToString()
    };

    /// <summary>
    /// Statuses outside the listed cases get the default chip colour, the same as Pending.
    /// </summary>
    private static Color GetStatusColor(MessageStatus status) => status switch
    {
        MessageStatus.Pending => Color.Default,
        MessageStatus.Queued => Color.Info,
        MessageStatus.Sent => Color.Primary,
        MessageStatus.Delivered => Color.Success,
        MessageStatus.Read => Color.Tertiary,
        MessageStatus.Failed => Color.Error,
        _ => Color.Default
    };
}
