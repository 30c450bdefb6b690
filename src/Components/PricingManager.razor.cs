/*
 * Shows an admin page for dated pricing periods and lets super-admins create, cancel, publish,
 * unpublish and reprice them through the authenticated pricing API. The render tree is built by
 * hand, and a few helpers emit buttons, grid items, price fields and sortable headers.
 * OnInitializedAsync resolves the user's time zone and role, then loads the period list. Every
 * action method calls the API, shows a snackbar with the outcome and, on success, reloads the
 * whole list through LoadPeriodsAsync. Busy flags and the id of the period being edited are shared
 * between the render methods and the handlers.
 */
#pragma warning disable RZ10012

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using System.Net.Http.Json;

namespace SendMessageManagerFrontend.Components;

public class PricingManager : ComponentBase
{
    [Inject] private TimeZoneService TimeZoneService { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    /// <summary>
    /// Each API call asks this factory for the named "Authenticated" client rather than keeping one
    /// client in a field.
    /// </summary>
    [Inject] private IHttpClientFactory HttpClientFactory { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;

    /// <summary>
    /// The busy flags drive the page: _loading shows the progress bar, while _creating and _saving
    /// disable the create and save buttons until their request finishes.
    /// </summary>
    private bool _loading;
    private bool _creating;
    private bool _saving;
    /// <summary>
    /// Set once in OnInitializedAsync, this flag gates every mutating control; without it the page
    /// is read-only.
    /// </summary>
    private bool _isSuperAdmin;
    private bool _showNewPeriodForm;

    /// <summary>
    /// Draft values for the new-period form; the prices keep their defaults or last entries across
    /// creations, and only the start date is reset after a success.
    /// </summary>
    private DateTime? _newStartDate;
    private double _newBasicPrice = 29.90;
    private double _newProPrice = 79.90;
    private double _newBusinessPrice = 199.90;
    private double _newEnterprisePrice = 499.90;

    private List<PricingPeriodDto> _periods = new();
    /// <summary>
    /// Only one period can be edited at a time; the _edit* fields hold that period's draft prices,
    /// copied in by StartEditing.
    /// </summary>
    private Guid? _editingPeriodId;
    private double _editBasic;
    private double _editPro;
    private double _editBusiness;
    private double _editEnterprise;

    /// <summary>
    /// Stays Local until OnInitializedAsync replaces it with the user's zone, so "today" is
    /// computed in the user's zone from then on.
    /// </summary>
    private TimeZoneInfo _userTimeZone = TimeZoneInfo.Local;

    /// <summary>
    /// Used for every price display and input, so "N2" gives a comma decimal separator and dot
    /// grouping: 1234.5 renders as "1.234,50".
    /// </summary>
    private static readonly System.Globalization.CultureInfo BrazilianCulture =
        System.Globalization.CultureInfo.GetCultureInfo("pt-BR");

    /// <summary>
    /// Styles for the price inputs and the price cells, where the "R$" prefix floats left and the
    /// amount floats right.
    /// </summary>
    private const string PriceStyles =
        "<style>\n    .price-input ::deep .mud-input-slot input {\n        text-align: right !important;\n    }\n\n    .price-col {\n        min-width: 120px;\n    }\n\n    .price-cell {\n        min-width: 120px;\n    }\n\n    .price-cell .currency-prefix {\n        float: left;\n    }\n\n    .price-cell .price-value {\n        float: right;\n        text-align: right;\n    }\n</style>";

    /// <summary>
    /// Renders, top to bottom: the heading and subtitle, the progress bar while loading, the
    /// new-period form or its opening button for super-admins, the period list, and finally the
    /// style block.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDivider>(0);
        builder.AddComponentParameter(1, "Class", "my-6");
        builder.CloseComponent();

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Typo", Typo.h5);
        builder.AddComponentParameter(4, "Class", "mb-4");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Preços")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Class", "mb-4");
        builder.AddComponentParameter(8, "Color", Color.Secondary);
        builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(text =>
            text.AddContent(0, "Gerencie as vigências de preços e planos disponíveis para assinatura.")));
        builder.CloseComponent();

        if (_loading)
        {
            builder.OpenComponent<MudProgressLinear>(10);
            builder.AddComponentParameter(11, "Indeterminate", true);
            builder.CloseComponent();
        }

        if (_isSuperAdmin)
        {
            if (_showNewPeriodForm)
            {
                builder.OpenComponent<MudPaper>(12);
                builder.AddComponentParameter(13, "Class", "pa-4 mb-6");
                builder.AddComponentParameter(14, "Elevation", 2);
                builder.AddComponentParameter(15, "ChildContent", (RenderFragment)RenderNewPeriodForm);
                builder.CloseComponent();
            }
            else
            {
                // The button only reveals the form; nothing is sent until "Criar Vigência" is
                // pressed.
                AddButton(builder, 20, "Nova Vigência", Variant.Filled, Color.Primary, null,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => _showNewPeriodForm = true), "mb-4");
            }
        }

        // With no periods, no list or empty-state message is rendered at all.
        if (_periods.Count > 0)
        {
            builder.OpenComponent<MudPaper>(30);
            builder.AddComponentParameter(31, "Class", "pa-4");
            builder.AddComponentParameter(32, "Elevation", 2);
            builder.AddComponentParameter(33, "ChildContent", (RenderFragment)RenderPeriodList);
            builder.CloseComponent();
        }

        builder.AddMarkupContent(40, PriceStyles);
    }

    /// <summary>
    /// Builds the creation form: a start date picker, four price fields and the create and cancel
    /// buttons, all writing straight into the _new* fields.
    /// </summary>
    private void RenderNewPeriodForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "Class", "mb-3");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Nova Vigência")));
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(4);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(grid =>
        {
            // Grid items are spaced ten sequence numbers apart because AddGridItem uses offsets up
            // to +4 from the number it is given.
            AddGridItem(grid, 0, 3, null, item =>
            {
                item.OpenComponent<MudDatePicker>(0);
                item.AddComponentParameter(1, "Label", "Data de início");
                item.AddComponentParameter(2, "Variant", Variant.Outlined);
                // Date and DateChanged are wired by hand, which acts as a two-way binding onto
                // _newStartDate.
                item.AddComponentParameter(3, "Date", _newStartDate);
                item.AddComponentParameter(4, "DateChanged",
                    EventCallback.Factory.Create<DateTime?>(this, value => _newStartDate = value));
                item.CloseComponent();
            });
            AddGridItem(grid, 10, 3, null, item =>
                AddPriceField(item, "Basic (R$)", null, _newBasicPrice, value => _newBasicPrice = value));
            AddGridItem(grid, 20, 3, null, item =>
                AddPriceField(item, "Pro (R$)", null, _newProPrice, value => _newProPrice = value));
            AddGridItem(grid, 30, 3, null, item =>
                AddPriceField(item, "Business (R$)", null, _newBusinessPrice, value => _newBusinessPrice = value));
            AddGridItem(grid, 40, 3, null, item =>
                AddPriceField(item, "Enterprise (R$)", null, _newEnterprisePrice, value => _newEnterprisePrice = value));
            AddGridItem(grid, 50, 2, "d-flex align-end", item =>
            {
                item.OpenComponent<MudStack>(0);
                item.AddComponentParameter(1, "Row", true);
                item.AddComponentParameter(2, "ChildContent", (RenderFragment)(stack =>
                {
                    // Disabled while _creating is true, so the same form cannot be posted twice at
                    // once.
                    AddButton(stack, 0, "Criar Vigência", Variant.Filled, Color.Primary, null,
                        EventCallback.Factory.Create<MouseEventArgs>(this, CreatePeriodAsync), disabled: _creating);
                    // Cancel only hides the form; the drafted values are kept for the next time it
                    // opens.
                    AddButton(stack, 10, "Cancelar", Variant.Outlined, Color.Secondary, null,
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => _showNewPeriodForm = false));
                }));
                item.CloseComponent();
            });
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lists every period, newest start date first, each inside its own outlined paper.
    /// </summary>
    private void RenderPeriodList(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "Class", "mb-3");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(0, "Vigências (");
            text.AddContent(1, _periods.Count);
            text.AddContent(2, ")");
        }));
        builder.CloseComponent();

        foreach (var period in _periods.OrderByDescending(p => p.StartDate))
        {
            builder.OpenComponent<MudPaper>(4);
            builder.AddComponentParameter(5, "Class", "pa-3 mb-3");
            builder.AddComponentParameter(6, "Elevation", 1);
            builder.AddComponentParameter(7, "Outlined", true);
            // The foreach variable is fresh on each iteration, so each fragment renders its own
            // period.
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(content => RenderPeriod(content, period)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Renders one period: a header with dates, status badges and admin actions, then its price
    /// table, and, while the period is being edited, a grid of price inputs.
    /// </summary>
    private void RenderPeriod(RenderTreeBuilder builder, PricingPeriodDto period)
    {
        var today = GetTodayInUserTimeZone();
        var isFuture = period.StartDate > today;
        // Status is set by comparing dates with the user's today: a start after today is Futura; a
        // start on or before today with no end date, or an end on or after today, is Vigente;
        // anything else is Encerrada. For example, a period that started earlier and ends today is
        // still Vigente.
        var isCurrent = period.StartDate <= today && (period.EndDate is null || period.EndDate.Value >= today);
        var badgeClass = isCurrent
            ? "mud-chip mud-chip-success mud-chip-size-small"
            : isFuture ? "mud-chip mud-chip-info mud-chip-size-small" : "mud-chip mud-chip-secondary mud-chip-size-small";
        var badgeText = isCurrent ? "Vigente" : isFuture ? "Futura" : "Encerrada";
        var pubBadgeClass = period.IsPublished
            ? "mud-chip mud-chip-success mud-chip-size-small"
            : "mud-chip mud-chip-tertiary mud-chip-size-small";
        var pubBadgeText = period.IsPublished ? "Publicado" : "Não Publicado";
        // When no period is being edited, GetValueOrDefault yields Guid.Empty, which no real
        // period id is expected to match.
        var isEditing = _editingPeriodId.GetValueOrDefault() == period.Id;

        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 2);
        builder.AddComponentParameter(3, "AlignItems", (AlignItems?)AlignItems.Center);
        builder.AddComponentParameter(4, "Class", "mb-2");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<MudText>(0);
            header.AddComponentParameter(1, "Typo", Typo.body1);
            header.AddComponentParameter(2, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenElement(0, "b");
                text.AddContent(1, period.StartDate.ToString("dd/MM/yyyy"));
                text.AddContent(2, " até ");
                text.AddContent(3, period.EndDate?.ToString("dd/MM/yyyy") ?? "indeterminado");
                text.CloseElement();
            }));
            header.CloseComponent();

            header.OpenElement(3, "span");
            header.AddAttribute(4, "class", badgeClass);
            header.AddContent(5, badgeText);
            header.CloseElement();

            header.OpenElement(6, "span");
            header.AddAttribute(7, "class", pubBadgeClass);
            header.AddContent(8, pubBadgeText);
            header.CloseElement();

            // Returning inside the header fragment leaves non-admins with only the dates and
            // badges, with no action buttons.
            if (!_isSuperAdmin)
                return;

            // Only future periods can be cancelled; current and past ones show no cancel button.
            if (isFuture)
            {
                AddButton(header, 10, "Cancelar", Variant.Outlined, Color.Error, Size.Small,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => CancelPeriodAsync(period.Id)));
            }

            // A published period offers only Despublicar; publishing and price editing appear only
            // once it is unpublished.
            if (period.IsPublished)
            {
                AddButton(header, 20, "Despublicar", Variant.Outlined, Color.Warning, Size.Small,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => UnpublishPeriodAsync(period.Id)));
            }
            else if (!isEditing)
            {
                AddButton(header, 30, "Publicar", Variant.Outlined, Color.Success, Size.Small,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => PublishPeriodAsync(period.Id)));
                AddButton(header, 40, "Editar Preços", Variant.Outlined, Color.Primary, Size.Small,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => StartEditing(period)));
            }
            else
            {
                AddButton(header, 50, "Salvar", Variant.Filled, Color.Primary, Size.Small,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => SaveEditAsync(period.Id)), disabled: _saving);
                AddButton(header, 60, "Cancelar", Variant.Outlined, Color.Secondary, Size.Small,
                    EventCallback.Factory.Create<MouseEventArgs>(this, CancelEdit));
            }
        }));
        builder.CloseComponent();

        // While the period is being edited the table gets no rows, and the edit grid below takes
        // their place; otherwise rows start sorted by ascending price.
        builder.OpenComponent<MudTable<PlanPriceDto>>(10);
        builder.AddComponentParameter(11, "Items",
            isEditing ? new List<PlanPriceDto>() : period.Prices.OrderBy(p => p.Price).ToList());
        builder.AddComponentParameter(12, "Dense", true);
        builder.AddComponentParameter(13, "Hover", true);
        builder.AddComponentParameter(14, "Elevation", 0);
        builder.AddComponentParameter(15, "HeaderContent", (RenderFragment)(head =>
        {
            AddSortableHeader(head, 0, null, x => x.Plan, "Plano");
            AddSortableHeader(head, 10, "price-col", x => x.Price, "Preço");
            // The Quota column sorts by plan name, since the quota text is derived from the plan
            // by FormatQuota.
            AddSortableHeader(head, 20, null, x => x.Plan, "Quota");
        }));
        // Each row shows the plan, the price split into an "R$" prefix and an N2 amount in pt-BR
        // format, and the quota text for that plan.
        builder.AddComponentParameter(16, "RowTemplate", (RenderFragment<PlanPriceDto>)(price => row =>
        {
            row.OpenComponent<MudTd>(0);
            row.AddComponentParameter(1, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, price.Plan)));
            row.CloseComponent();

            row.OpenComponent<MudTd>(2);
            row.AddComponentParameter(3, "Class", "price-cell");
            row.AddComponentParameter(4, "ChildContent", (RenderFragment)(cell =>
            {
                cell.AddMarkupContent(0, "<span class=\"currency-prefix\">R$</span>\n");
                cell.OpenElement(1, "span");
                cell.AddAttribute(2, "class", "price-value");
                cell.AddContent(3, price.Price.ToString("N2", BrazilianCulture));
                cell.CloseElement();
            }));
            row.CloseComponent();

            row.OpenComponent<MudTd>(5);
            row.AddComponentParameter(6, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, FormatQuota(price.Plan))));
            row.CloseComponent();
        }));
        builder.CloseComponent();

        // The edit grid binds to the shared _edit* fields, so only the period whose id matches
        // _editingPeriodId shows it.
        if (_isSuperAdmin && isEditing)
        {
            builder.OpenComponent<MudGrid>(20);
            builder.AddComponentParameter(21, "Class", "mt-2");
            builder.AddComponentParameter(22, "ChildContent", (RenderFragment)(grid =>
            {
                AddGridItem(grid, 0, 3, null, item =>
                    AddPriceField(item, "Basic (R$)", Margin.Dense, _editBasic, value => _editBasic = value));
                AddGridItem(grid, 10, 3, null, item =>
                    AddPriceField(item, "Pro (R$)", Margin.Dense, _editPro, value => _editPro = value));
                AddGridItem(grid, 20, 3, null, item =>
                    AddPriceField(item, "Business (R$)", Margin.Dense, _editBusiness, value => _editBusiness = value));
                AddGridItem(grid, 30, 3, null, item =>
                    AddPriceField(item, "Enterprise (R$)", Margin.Dense, _editEnterprise, value => _editEnterprise = value));
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Emits a MudItem that is full width on extra-small screens and sm columns wide from small
    /// screens up. Optional parameters keep their fixed offset even when skipped, so sequence
    /// numbers stay stable for Blazor's diffing.
    /// </summary>
    private static void AddGridItem(RenderTreeBuilder builder, int sequence, int sm, string? cssClass, RenderFragment content)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "xs", 12);
        builder.AddComponentParameter(sequence + 2, "sm", sm);
        if (cssClass is not null)
            builder.AddComponentParameter(sequence + 3, "Class", cssClass);
        builder.AddComponentParameter(sequence + 4, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits a numeric price input with a minimum of zero, N2 pt-BR formatting and right-aligned
    /// text, and writes each change back through setValue. The same helper serves both the creation
    /// form and the edit grid.
    /// </summary>
    private void AddPriceField(RenderTreeBuilder builder, string label, Margin? margin, double value, Action<double> setValue)
    {
        builder.OpenComponent<MudNumericField<double>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Variant", Variant.Outlined);
        builder.AddComponentParameter(3, "Min", 0d);
        if (margin.HasValue)
            builder.AddComponentParameter(4, "Margin", margin.Value);
        builder.AddComponentParameter(5, "Format", "N2");
        builder.AddComponentParameter(6, "Culture", BrazilianCulture);
        builder.AddComponentParameter(7, "Class", "price-input");
        builder.AddComponentParameter(8, "Value", value);
        // EventCallback.Factory.Create with this as receiver makes the component re-render after
        // each change, so the new value shows on the next render.
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<double>(this, setValue));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits a MudButton using sequence offsets +1 to +7, so callers space buttons ten numbers
    /// apart; skipped optional Size and Class still reserve their offsets.
    /// </summary>
    private static void AddButton(RenderTreeBuilder builder, int sequence, string text, Variant variant, Color color,
        Size? size, EventCallback<MouseEventArgs> onClick, string? cssClass = null, bool disabled = false)
    {
        builder.OpenComponent<MudButton>(sequence);
        builder.AddComponentParameter(sequence + 1, "Variant", variant);
        if (size.HasValue)
            builder.AddComponentParameter(sequence + 2, "Size", size.Value);
        builder.AddComponentParameter(sequence + 3, "Color", color);
        builder.AddComponentParameter(sequence + 4, "OnClick", onClick);
        if (cssClass is not null)
            builder.AddComponentParameter(sequence + 5, "Class", cssClass);
        builder.AddComponentParameter(sequence + 6, "Disabled", disabled);
        builder.AddComponentParameter(sequence + 7, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits a header cell holding a MudTableSortLabel that sorts table rows by the given key
    /// selector.
    /// </summary>
    private static void AddSortableHeader(RenderTreeBuilder builder, int sequence, string? cssClass,
        Func<PlanPriceDto, object> sortBy, string title)
    {
        builder.OpenComponent<MudTh>(sequence);
        if (cssClass is not null)
            builder.AddComponentParameter(sequence + 1, "Class", cssClass);
        builder.AddComponentParameter(sequence + 2, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudTableSortLabel<PlanPriceDto>>(0);
            th.AddComponentParameter(1, "SortBy", sortBy);
            th.AddComponentParameter(2, "ChildContent", (RenderFragment)(label => label.AddContent(0, title)));
            th.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Order matters: the time zone must be known before the default start date (tomorrow in the
    /// user's zone) is computed and before the list is rendered with status badges.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _userTimeZone = await TimeZoneService.GetUserTimeZoneAsync();
        _newStartDate = GetTodayInUserTimeZone().AddDays(1);
        var user = await AuthService.GetCurrentUserAsync(false);
        // A null user or null role list makes the comparison false, so the page falls back to
        // read-only.
        _isSuperAdmin = user?.Roles?.Contains("super-admin") == true;
        await LoadPeriodsAsync();
    }

    private DateTime GetTodayInUserTimeZone()
    {
        // Falls back to the server's local zone if the field is null; .Date drops the time so
        // comparisons with period dates work by calendar day.
        var tz = _userTimeZone ?? TimeZoneInfo.Local;
        return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz).Date;
    }

    /// <summary>
    /// Fetches all periods and replaces _periods; a failure leaves the previous list in place and
    /// shows the error message in a snackbar.
    /// </summary>
    private async Task LoadPeriodsAsync()
    {
        _loading = true;
        // StateHasChanged is called before the await so the progress bar shows while the request
        // is pending.
        StateHasChanged();

        try
        {
            var httpClient = HttpClientFactory.CreateClient("Authenticated");
            var result = await httpClient.GetFromJsonAsync<List<PricingPeriodDto>>("/api/v1/admin/pricing");
            // A null JSON body becomes an empty list, so later code can rely on _periods never
            // being null.
            _periods = result ?? new();
        }
        catch (Exception ex)
        {
            Snackbar.Add($"Erro ao carregar preços: {ex.Message}", Severity.Error);
        }
        finally
        {
            _loading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Validates the start date, posts the new period with its non-zero prices and reloads the list
    /// on success.
    /// </summary>
    private async Task CreatePeriodAsync()
    {
        if (_newStartDate is null)
        {
            Snackbar.Add("Selecione uma data de início.", Severity.Warning);
            return;
        }

        // The future-date rule applies only when periods already exist; the very first period may
        // start today or earlier. For example, with one existing period, choosing today is
        // rejected.
        if (_periods.Count > 0)
        {
            var today = GetTodayInUserTimeZone();
            if (_newStartDate.Value.Date <= today)
            {
                Snackbar.Add("A data de início deve ser futura.", Severity.Warning);
                return;
            }
        }

        _creating = true;
        StateHasChanged();

        try
        {
            var httpClient = HttpClientFactory.CreateClient("Authenticated");
            // Plans whose price is zero or below are left out of the request, so a blank price
            // field means that plan is omitted from the period.
            var prices = new List<object>();
            if (_newBasicPrice > 0)
                prices.Add(new { plan = "Basic", price = (decimal)_newBasicPrice });
            if (_newProPrice > 0)
                prices.Add(new { plan = "Pro", price = (decimal)_newProPrice });
            if (_newBusinessPrice > 0)
                prices.Add(new { plan = "Business", price = (decimal)_newBusinessPrice });
            if (_newEnterprisePrice > 0)
                prices.Add(new { plan = "Enterprise", price = (decimal)_newEnterprisePrice });

            // The start date is sent as entered, together with Guid.Empty as sourcePeriodId and
            // the filtered price list.
            var response = await httpClient.PostAsJsonAsync("/api/v1/admin/pricing",
                new { startDate = _newStartDate.Value, sourcePeriodId = Guid.Empty, prices });

            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add("Vigência criada com sucesso!", Severity.Success);

                // Reset form
                _newStartDate = GetTodayInUserTimeZone().AddDays(1);

                // The form stays open after success; only the start date is reset, to tomorrow in
                // the user's zone.
                await LoadPeriodsAsync();
            }
            else
            {
                var body = await response.Content.ReadAsStringAsync();
                // Trim strips surrounding double quotes, so an error body sent as a JSON string
                // shows as plain text.
                Snackbar.Add(body.Trim('"'), Severity.Error);
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            _creating = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Deletes a future period by id and reloads the list on success; an error body is shown in a
    /// snackbar.
    /// </summary>
    private async Task CancelPeriodAsync(Guid id)
    {
        try
        {
            var httpClient = HttpClientFactory.CreateClient("Authenticated");
            var response = await httpClient.DeleteAsync($"/api/v1/admin/pricing/{id}");

            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add("Vigência cancelada.", Severity.Success);
                await LoadPeriodsAsync();
            }
            else
            {
                var body = await response.Content.ReadAsStringAsync();
                Snackbar.Add(body.Trim('"'), Severity.Error);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Publishes an unpublished period and reloads the list so its badge and buttons switch to the
    /// published state.
    /// </summary>
    private async Task PublishPeriodAsync(Guid id)
    {
        try
        {
            var httpClient = HttpClientFactory.CreateClient("Authenticated");
            var response = await httpClient.PostAsync($"/api/v1/admin/pricing/{id}/publish", null);

            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add("Vigência publicada.", Severity.Success);
                await LoadPeriodsAsync();
            }
            else
            {
                var body = await response.Content.ReadAsStringAsync();
                Snackbar.Add(body.Trim('"'), Severity.Error);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reverses publishing and reloads the list, which brings back the Publicar and Editar Preços
    /// buttons.
    /// </summary>
    private async Task UnpublishPeriodAsync(Guid id)
    {
        try
        {
            var httpClient = HttpClientFactory.CreateClient("Authenticated");
            var response = await httpClient.PostAsync($"/api/v1/admin/pricing/{id}/unpublish", null);

            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add("Vigência despublicada.", Severity.Success);
                await LoadPeriodsAsync();
            }
            else
            {
                var body = await response.Content.ReadAsStringAsync();
                Snackbar.Add(body.Trim('"'), Severity.Error);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Copies the period's current prices into the edit fields and marks it as the one being
    /// edited; a plan missing from the period starts at 0.
    /// </summary>
    private void StartEditing(PricingPeriodDto period)
    {
        _editingPeriodId = period.Id;
        // Find returns the first entry for the plan; with no match, ?? 0 applies and the decimal
        // is converted to double for the numeric field.
        _editBasic = (double)(period.Prices.Find(p => p.Plan == "Basic")?.Price ?? 0);
        _editPro = (double)(period.Prices.Find(p => p.Plan == "Pro")?.Price ?? 0);
        _editBusiness = (double)(period.Prices.Find(p => p.Plan == "Business")?.Price ?? 0);
        _editEnterprise = (double)(period.Prices.Find(p => p.Plan == "Enterprise")?.Price ?? 0);
    }

    /// <summary>
    /// Clearing the id hides the edit grid and brings back the table rows; the draft _edit* values
    /// stay until the next StartEditing call.
    /// </summary>
    private void CancelEdit() => _editingPeriodId = null;

    /// <summary>
    /// Sends the edited prices for one period with PUT, then leaves edit mode and reloads the list
    /// on success; on failure edit mode stays open with the drafts intact.
    /// </summary>
    private async Task SaveEditAsync(Guid periodId)
    {
        _saving = true;
        StateHasChanged();

        try
        {
            var httpClient = HttpClientFactory.CreateClient("Authenticated");
            var prices = new List<object>();
            // As in creation, zero prices drop the plan from the list: with Pro cleared to 0, only
            // Basic, Business and Enterprise are sent.
            if (_editBasic > 0) prices.Add(new { plan = "Basic", price = (decimal)_editBasic });
            if (_editPro > 0) prices.Add(new { plan = "Pro", price = (decimal)_editPro });
            if (_editBusiness > 0) prices.Add(new { plan = "Business", price = (decimal)_editBusiness });
            if (_editEnterprise > 0) prices.Add(new { plan = "Enterprise", price = (decimal)_editEnterprise });

            var response = await httpClient.PutAsJsonAsync(
                $"/api/v1/admin/pricing/{periodId}/prices", prices);

            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add("Preços atualizados.", Severity.Success);
                // Edit mode ends before the reload, so the refreshed render shows the table rows
                // again.
                CancelEdit();
                await LoadPeriodsAsync();
            }
            else
            {
                var body = await response.Content.ReadAsStringAsync();
                Snackbar.Add(body.Trim('"'), Severity.Error);
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            _saving = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Maps each known plan to its monthly quota text; any other plan name yields an empty cell.
    /// </summary>
    private static string FormatQuota(string plan) => plan switch
    {
        "Basic" => "100 MB/mês",
        "Pro" => "500 MB/mês",
        "Business" => "2 GB/mês",
        "Enterprise" => "8 GB/mês",
        _ => ""
    };

    /// <summary>
    /// Shape of each period returned by the pricing endpoint; EndDate null means the period has no
    /// set end and shows as "indeterminado".
    /// </summary>
    private sealed record PricingPeriodDto(
        Guid Id,
        DateTime StartDate,
        DateTime? EndDate,
        DateTime CreatedAt,
        bool IsPublished,
        List<PlanPriceDto> Prices);

    /// <summary>
    /// One plan's price inside a period; Plan is matched by exact name in StartEditing and
    /// FormatQuota.
    /// </summary>
    private sealed record PlanPriceDto(string Plan, decimal Price);
}
