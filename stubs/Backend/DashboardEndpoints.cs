// Stands in for the app's server: dashboards, their widgets and the presets a dashboard may start
// from. The figures a widget shows are computed in WidgetData.cs.
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public static class DashboardEndpoints
{
    private static readonly (DashboardPresetDto Preset, CreateWidgetRequest[] Widgets)[] Presets =
    [
        (new(Guid.Parse("7d2f0c1e-0000-4000-8000-000000000001"), "Contatos", "Contatos, tags e opt-outs", "People", "Contacts"),
        [
            new() { Title = "Contatos", Type = WidgetType.Counter, Metric = WidgetMetric.TotalContacts },
            new() { Title = "Taxa de opt-out", Type = WidgetType.Counter, Metric = WidgetMetric.OptOutRate },
            new() { Title = "Contatos por tag", Type = WidgetType.Chart, ChartType = WidgetChartType.Bar, Metric = WidgetMetric.ContactsByTag, GridW = 6 },
        ]),
        (new(Guid.Parse("7d2f0c1e-0000-4000-8000-000000000002"), "Mensagens", "Envios, leituras e agendamentos", "Message", "Messages"),
        [
            new() { Title = "Mensagens enviadas", Type = WidgetType.Counter, Metric = WidgetMetric.MessagesSent },
            new() { Title = "Taxa de leitura", Type = WidgetType.Counter, Metric = WidgetMetric.ReadRate },
            new() { Title = "Mensagens por dia", Type = WidgetType.Chart, ChartType = WidgetChartType.Line, Metric = WidgetMetric.MessagesOverTime, Period = "Last30Days", GridW = 6 },
            new() { Title = "Mensagens por agendamento", Type = WidgetType.Table, Metric = WidgetMetric.MessagesBySchedule, GridW = 6 },
        ]),
    ];

    public static void MapDashboards(this RouteGroupBuilder api)
    {
        var dashboards = api.MapGroup("/v1/dashboards").RequireUser();

        dashboards.MapGet("", (HttpContext context, Store store) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
                return store.Dashboards.Where(d => d.UserId == userId).Select(d => d.Item)
                    .Select(d => new DashboardSummaryDto(d.Id, d.Name, d.Description, d.Widgets.Count, d.IsFromPreset, d.CreatedAt, d.UpdatedAt))
                    .ToList();
        });

        dashboards.MapGet("/presets", () => Presets.Select(p => p.Preset));

        dashboards.MapGet("/{id:guid}", (Guid id, HttpContext context, Store store) =>
        {
            lock (store.Sync)
                return Find(store, context, id) is { } d ? Results.Ok(Copy(d.Item)) : Results.NotFound();
        });

        dashboards.MapPost("", (CreateDashboardRequest request, HttpContext context, Store store) =>
        {
            var preset = Presets.FirstOrDefault(p => p.Preset.Id == request.FromPresetId);
            var dashboard = new DashboardDto(Guid.NewGuid(), request.Name, request.Description ?? "",
                (preset.Widgets ?? []).Select(w => ToWidget(Guid.NewGuid(), w)).ToList(),
                request.LayoutJson, preset.Preset is not null, DateTime.UtcNow, null);
            lock (store.Sync) store.Dashboards.Add(new(context.CurrentUser().Id, dashboard));
            return Results.Ok(Copy(dashboard));
        });

        dashboards.MapPut("/{id:guid}", (Guid id, CreateDashboardRequest request, HttpContext context, Store store) =>
        {
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } d) return Results.NotFound();
                d.Item = d.Item with
                {
                    Name = request.Name, Description = request.Description ?? "", LayoutJson = request.LayoutJson,
                    UpdatedAt = DateTime.UtcNow,
                };
                return Results.Ok(Copy(d.Item));
            }
        });

        dashboards.MapDelete("/{id:guid}", (Guid id, HttpContext context, Store store) =>
        {
            lock (store.Sync)
                return Find(store, context, id) is { } d && store.Dashboards.Remove(d) ? Results.NoContent() : Results.NotFound();
        });

        dashboards.MapPost("/{id:guid}/widgets", (Guid id, CreateWidgetRequest request, HttpContext context, Store store) =>
        {
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } d) return Results.NotFound();
                var widget = ToWidget(Guid.NewGuid(), request);
                d.Item.Widgets.Add(widget);
                d.Item = d.Item with { UpdatedAt = DateTime.UtcNow };
                return Results.Ok(widget);
            }
        });

        dashboards.MapPut("/{id:guid}/widgets/{widgetId:guid}", (Guid id, Guid widgetId, CreateWidgetRequest request, HttpContext context, Store store) =>
        {
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } d) return Results.NotFound();
                var index = d.Item.Widgets.FindIndex(w => w.Id == widgetId);
                if (index < 0) return Results.NotFound();
                d.Item.Widgets[index] = ToWidget(widgetId, request);
                d.Item = d.Item with { UpdatedAt = DateTime.UtcNow };
                return Results.Ok(d.Item.Widgets[index]);
            }
        });

        dashboards.MapDelete("/{id:guid}/widgets/{widgetId:guid}", (Guid id, Guid widgetId, HttpContext context, Store store) =>
        {
            lock (store.Sync)
                return Find(store, context, id) is { } d && d.Item.Widgets.RemoveAll(w => w.Id == widgetId) > 0
                    ? Results.NoContent() : Results.NotFound();
        });

        dashboards.MapPost("/{id:guid}/widgets/{widgetId:guid}/data", (Guid id, Guid widgetId, HttpContext context, Store store, TimeProvider time) =>
        {
            lock (store.Sync)
                return Find(store, context, id)?.Item.Widgets.FirstOrDefault(w => w.Id == widgetId) is { } widget
                    ? Results.Ok(WidgetData.Compute(store, context.CurrentUser().Id, widget, time.GetUtcNow().UtcDateTime))
                    : Results.NotFound();
        });
    }

    private static Owned<DashboardDto>? Find(Store store, HttpContext context, Guid id) =>
        store.Dashboards.FirstOrDefault(d => d.Item.Id == id && d.UserId == context.CurrentUser().Id);

    /// <summary>A copy to answer with, so the widget list is not read while another request changes it.</summary>
    private static DashboardDto Copy(DashboardDto d) => d with { Widgets = d.Widgets.ToList() };

    private static WidgetDto ToWidget(Guid id, CreateWidgetRequest r) => new(
        id, r.Title, r.Type, r.ChartType, r.Metric, r.Filters ?? [], r.GroupBy, r.Period,
        r.GridX, r.GridY, r.GridW, r.GridH, r.SortOrder);
}
