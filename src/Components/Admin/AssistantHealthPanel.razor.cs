/*
 * Loads assistant health indicators from the admin API when the component initializes, and
 * provides formatting helpers for the view. LoadAsync refuses to start while a load is in
 * progress. It clears earlier results, then leaves either a sorted `_items` list or a user-facing
 * `_error` message, never both. The helpers turn state and reason codes into labels and CSS tone
 * classes, and any unrecognised code gets fallback text.
 */
using System.Net;
using Microsoft.AspNetCore.Components;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.Admin;

public partial class AssistantHealthPanel
{
    [Inject] private IAdminApi AdminApi { get; set; } = null!;

    private List<AssistantHealthDto>? _items;
    private bool _loading;
    private string? _error;
    private DateTime _loadedAt;

    protected override Task OnInitializedAsync() => LoadAsync();

    private async Task LoadAsync()
    {
        // Stops overlapping calls: while a request is in flight, a second call returns without
        // doing anything.
        if (_loading) return;
        _loading = true;
        // Clearing both fields first means the view shows neither stale data nor a stale error
        // while the request runs.
        _items = null;
        _error = null;

        try
        {
            using var response = await AdminApi.GetAssistantHealthAsync();
            if (!response.IsSuccessStatusCode)
            {
                // A 401 or 403 response gets its own session message; every other failure status
                // gets the generic retry text.
                _error = response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden
                    ? "Acesso restrito ao administrador. Verifique sua sessão."
                    : "Não foi possível carregar os indicadores. Tente atualizar novamente.";
                return;
            }

            // A single item with an unknown scope or null Reasons rejects the whole payload, not
            // just that item.
            if (response.Content is null || response.Content.Any(x =>
                    x.Scope is not ("system" or "appointment") || x.Reasons is null))
            {
                _error = "Os indicadores recebidos estão incompletos. Tente atualizar novamente.";
                return;
            }

            // The system scope gets sort key 0, so it comes first; OrderBy is stable, so items
            // within each scope keep their received order.
            _items = response.Content.OrderBy(x => x.Scope == "system" ? 0 : 1).ToList();
            // Set only on a successful load, so a failed refresh keeps the previous timestamp.
            _loadedAt = DateTime.Now;
        }
        catch (Exception)
        {
            _error = "Não foi possível carregar os indicadores. Tente atualizar novamente.";
        }
        finally
        {
            // Runs on every path, including the early returns above, so the guard never stays set.
            _loading = false;
        }
    }

    /// <summary>
    /// Formats with current-culture digit grouping and no decimals.
    /// </summary>
    private static string Count(long value) =>
        value.ToString("N0", System.Globalization.CultureInfo.CurrentCulture);

    /// <summary>
    /// Treats the input as milliseconds: 2350 becomes 2.4 with the culture's decimal separator,
    /// plus " s". Null, negative, infinite and NaN values all fail the pattern and show the
    /// no-samples text.
    /// </summary>
    private static string Duration(double? value) =>
        value is >= 0 and < double.PositiveInfinity
            ? (value.Value / 1000).ToString("N1", System.Globalization.CultureInfo.CurrentCulture) + " s"
            : "Sem amostras";

    private static string StateLabel(string state) => state switch
    {
        "disabled" => "Avaliação desativada",
        "insufficient_data" => "Dados insuficientes",
        "healthy" => "Dentro dos limites",
        "degraded" => "Atenção necessária",
        _ => "Estado indisponível"
    };

    private static string StateExplanation(string state) => state switch
    {
        "disabled" => "A coleta continua, mas a avaliação automática dos limites está desativada.",
        "insufficient_data" => "Ainda não há tentativas suficientes nesta janela para avaliar os limites.",
        "healthy" => "As amostras desta janela estão abaixo dos limites operacionais configurados.",
        "degraded" => "Um ou mais limites operacionais foram atingidos nesta janela.",
        _ => "Não foi possível interpretar o estado recebido. Não presuma que o serviço está saudável."
    };

    /// <summary>
    /// Only "healthy" and "degraded" get their own classes; "disabled", "insufficient_data" and
    /// unknown states all render neutral.
    /// </summary>
    private static string Tone(string state) => state switch
    {
        "healthy" => "is-healthy",
        "degraded" => "is-degraded",
        _ => "is-neutral"
    };

    private static string ReasonLabel(string reason) => reason switch
    {
        "failure_rate" => "Taxa de falhas atingiu o limite.",
        "fallback_rate" => "Uso de respostas de contingência atingiu o limite.",
        "processing_latency" => "Tempo médio de processamento atingiu o limite.",
        _ => "Limite operacional não reconhecido."
    };
}
