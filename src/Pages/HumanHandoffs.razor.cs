/*
 * Shows a queue of conversations handed from the AI to a human operator, and lets an operator
 * claim a waiting one or resume the AI on one already being handled. The list loads on
 * initialization and on refresh through the injected API, which uses the support endpoints when
 * SystemSupport is set and the regular ones otherwise. BuildRenderTree builds the page by hand,
 * and BuildItem produces one card per item, choosing its controls by status. Claim and resume both
 * go through ApplyAsync, which sends the item's revision and draft resolution text, then reloads
 * the list on success. The _busy flag disables actions while any request runs.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using System.Net.Http;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/human-handoffs")]
public class HumanHandoffs : ComponentBase
{
  /// <summary>
  /// SVG inner markup passed as the MudBlazor icon string of the refresh button.
  /// </summary>
  private const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.990 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";

  /// <summary>
  /// SVG inner markup used as the start icon of the claim button.
  /// </summary>
  private const string SupportAgentIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M21,12.22C21,6.73,16.74,3,12,3c-4.69,0-9,3.65-9,9.28C2.4,12.62,2,13.26,2,14v2c0,1.1,0.9,2,2,2h1v-6.1 c0-3.87,3.13-7,7-7s7,3.13,7,7V19h-8v2h8c1.1,0,2-0.9,2-2v-1.22c0.59-0.31,1-0.92,1-1.64v-2.3C22,13.14,21.59,12.530,21,12.22z\"/><circle cx=\"9\" cy=\"13\" r=\"1\"/><circle cx=\"15\" cy=\"13\" r=\"1\"/><path d=\"M18,11.03C17.52,8.18,15.04,6,12.05,6c-3.03,0-6.29,2.51-6.03,6.45c2.47-1.01,4.33-3.21,4.86-5.89 C12.19,9.19,14.88,11,18,11.03z\"/></g></g>";

  /// <summary>
  /// Keeps line breaks in user-supplied text and lets long unbroken words wrap instead of
  /// overflowing the card.
  /// </summary>
  private const string PreWrapStyle = "white-space:pre-wrap;overflow-wrap:anywhere";

  /// <summary>
  /// Holds the list from the last successful load; a failed load leaves it untouched, so the old
  /// cards stay visible next to the error alert.
  /// </summary>
  private List<HumanHandoffResponse> _items = [];
  /// <summary>
  /// Draft resolution text per handoff id, kept apart from the items so it survives reloads; an
  /// entry is removed only after a successful action on that id.
  /// </summary>
  private readonly Dictionary<Guid, string> _resolutions = [];
  /// <summary>
  /// True while a load or action is in flight; the buttons, the switch and the text field bind
  /// Disabled to it, so the UI cannot start a second request before the first finishes.
  /// </summary>
  private bool _busy;
  /// <summary>
  /// Read only when a load starts; flipping the switch does not reload by itself, and the next
  /// refresh or action uses the new value.
  /// </summary>
  private bool _includeResumed;
  private string? _error;

  /// <summary>
  /// Selects the support API calls and fixed title and subtitle texts instead of the localized
  /// ones.
  /// </summary>
  [Parameter]
  public bool SystemSupport { get; set; }

  /// <summary>
  /// Sequence numbers are fixed literals so the renderer can match frames between renders; each
  /// must stay the same for its call site, which is why numbers repeat for every item inside loops.
  /// </summary>
  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<MudText>(0);
    builder.AddComponentParameter(1, "Typo", Typo.h4);
    builder.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
    {
      title.AddContent(3, SystemSupport ? "Suporte de assinaturas" : L["HumanHandoffTitle"].Value);
    }));
    builder.CloseComponent();

    builder.OpenComponent<MudText>(5);
    builder.AddComponentParameter(6, "Color", Color.Secondary);
    builder.AddComponentParameter(7, "Class", "mt-2 mb-6");
    builder.AddAttribute(8, "ChildContent", (RenderFragment)(subtitle =>
    {
      subtitle.AddContent(9, SystemSupport
        ? "Fila administrativa do WhatsApp do system. A IA permanece pausada até a retomada explícita."
        : L["HumanHandoffSubtitle"].Value);
    }));
    builder.CloseComponent();

    builder.OpenComponent<MudPaper>(11);
    builder.AddComponentParameter(12, "Class", "pa-4 mb-4");
    builder.AddAttribute(13, "ChildContent", (RenderFragment)(paper =>
    {
      paper.OpenComponent<MudStack>(14);
      paper.AddComponentParameter(15, "Row", true);
      paper.AddComponentParameter(16, "AlignItems", AlignItems.Center);
      paper.AddComponentParameter(17, "Wrap", Wrap.Wrap);
      paper.AddAttribute(18, "ChildContent", (RenderFragment)(stack =>
      {
        stack.OpenComponent<MudButton>(19);
        stack.AddComponentParameter(20, "Variant", Variant.Filled);
        stack.AddComponentParameter(21, "Color", Color.Primary);
        stack.AddComponentParameter(22, "StartIcon", RefreshIcon);
        stack.AddComponentParameter(23, "Disabled", _busy);
        stack.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadAsync));
        stack.AddAttribute(25, "ChildContent", (RenderFragment)(button =>
        {
          button.AddContent(26, L["HumanHandoffRefresh"]);
        }));
        stack.CloseComponent();

        stack.OpenComponent<MudSwitch<bool>>(28);
        stack.AddComponentParameter(29, "Disabled", _busy);
        stack.AddComponentParameter(30, "Color", Color.Primary);
        stack.AddComponentParameter(31, "Value", _includeResumed);
        stack.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => _includeResumed = value));
        stack.AddAttribute(33, "ChildContent", (RenderFragment)(label =>
        {
          label.AddContent(34, L["HumanHandoffIncludeResumed"]);
        }));
        stack.CloseComponent();
      }));
      paper.CloseComponent();
    }));
    builder.CloseComponent();

    // The error from the last load or action is shown above the list, while any previously loaded
    // cards still render below it.
    if (_error != null)
    {
      builder.OpenComponent<MudAlert>(35);
      builder.AddComponentParameter(36, "Severity", Severity.Error);
      builder.AddComponentParameter(37, "Class", "mb-4");
      builder.AddAttribute(38, "ChildContent", (RenderFragment)(alert =>
      {
        alert.AddContent(39, _error);
      }));
      builder.CloseComponent();
    }

    if (_busy)
    {
      builder.OpenComponent<MudProgressLinear>(40);
      builder.AddComponentParameter(41, "Indeterminate", true);
      builder.AddComponentParameter(42, "Color", Color.Primary);
      builder.AddComponentParameter(43, "Class", "mb-4");
      builder.CloseComponent();
    }

    // The empty notice appears only when nothing is loading and no error is set, so a failed first
    // load shows just the error.
    if (!_busy && _items.Count == 0 && _error == null)
    {
      builder.OpenComponent<MudAlert>(44);
      builder.AddComponentParameter(45, "Severity", Severity.Info);
      builder.AddAttribute(46, "ChildContent", (RenderFragment)(alert =>
      {
        alert.AddContent(47, L["HumanHandoffEmpty"]);
      }));
      builder.CloseComponent();
    }

    foreach (var item in _items)
    {
      builder.OpenComponent<MudPaper>(48);
      builder.AddComponentParameter(49, "Class", "pa-4 mb-4");
      builder.AddAttribute(50, "ChildContent", (RenderFragment)(card => BuildItem(card, item)));
      // Keying by id keeps each card's components, such as an expanded message panel, attached to
      // the same handoff when a reload reorders or removes items.
      builder.SetKey(item.Id);
      builder.CloseComponent();
    }
  }

  /// <summary>
  /// Fills one card: a header with phone and status chip, the last update time, the context
  /// summary, a collapsible message log, then controls chosen by status. Status is compared as
  /// plain strings; any value other than Waiting or Human gets no action controls.
  /// </summary>
  private void BuildItem(RenderTreeBuilder card, HumanHandoffResponse item)
  {
    card.OpenComponent<MudStack>(51);
    card.AddComponentParameter(52, "Row", true);
    card.AddComponentParameter(53, "AlignItems", AlignItems.Center);
    card.AddComponentParameter(54, "Justify", Justify.SpaceBetween);
    card.AddComponentParameter(55, "Wrap", Wrap.Wrap);
    card.AddAttribute(56, "ChildContent", (RenderFragment)(header =>
    {
      header.OpenComponent<MudText>(57);
      header.AddComponentParameter(58, "Typo", Typo.subtitle1);
      header.AddAttribute(59, "ChildContent", (RenderFragment)(phone =>
      {
        phone.AddContent(60, "+");
        phone.AddContent(61, item.Phone);
      }));
      header.CloseComponent();

      header.OpenComponent<MudChip<string>>(63);
      // Only Resumed gets the success colour; every other status, Waiting and Human included,
      // shows as a warning.
      header.AddComponentParameter(64, "Color", (item.Status == "Resumed" ? Color.Success : Color.Warning));
      header.AddAttribute(65, "ChildContent", (RenderFragment)(chip =>
      {
        // The resource key is built from the status, so Waiting looks up
        // HumanHandoffStatusWaiting; a new status value needs a matching resource entry.
        chip.AddContent(66, L["HumanHandoffStatus" + item.Status]);
      }));
      header.CloseComponent();
    }));
    card.CloseComponent();

    card.OpenComponent<MudText>(68);
    card.AddComponentParameter(69, "Typo", Typo.caption);
    card.AddAttribute(70, "ChildContent", (RenderFragment)(updated =>
    {
      updated.AddContent(71, L["HumanHandoffUpdated"]);
      updated.AddContent(72, ": ");
      // Converted to the local time of the process running the component and formatted with the
      // current culture's short date and time pattern.
      updated.AddContent(73, item.UpdatedAtUtc.ToLocalTime().ToString("g"));
    }));
    card.CloseComponent();

    card.OpenComponent<MudText>(75);
    card.AddComponentParameter(76, "Typo", Typo.subtitle2);
    card.AddComponentParameter(77, "Class", "mt-4");
    card.AddAttribute(78, "ChildContent", (RenderFragment)(context =>
    {
      context.AddContent(79, L["HumanHandoffContext"]);
    }));
    card.CloseComponent();

    card.OpenComponent<MudText>(81);
    card.AddComponentParameter(82, "Style", PreWrapStyle);
    card.AddAttribute(83, "ChildContent", (RenderFragment)(summary =>
    {
      summary.AddContent(84, item.ContextSummary);
    }));
    card.CloseComponent();

    card.OpenComponent<MudExpansionPanels>(86);
    card.AddComponentParameter(87, "Class", "my-4");
    card.AddAttribute(88, "ChildContent", (RenderFragment)(panels =>
    {
      panels.OpenComponent<MudExpansionPanel>(89);
      panels.AddComponentParameter(90, "Text", L["HumanHandoffMessages"].Value);
      panels.AddAttribute(91, "ChildContent", (RenderFragment)(panel =>
      {
        // One block per logged message, each showing its role, timestamp and text in the order the
        // server returned them.
        foreach (var entry in item.Entries)
        {
          panel.OpenElement(92, "div");
          panel.AddAttribute(93, "class", "mb-3");

          panel.OpenComponent<MudText>(94);
          panel.AddComponentParameter(95, "Typo", Typo.caption);
          panel.AddAttribute(96, "ChildContent", (RenderFragment)(meta =>
          {
            meta.AddContent(97, entry.Role);
            meta.AddMarkupContent(98, " · ");
            meta.AddContent(99, entry.AtUtc.ToLocalTime().ToString("g"));
          }));
          panel.CloseComponent();

          panel.OpenComponent<MudText>(101);
          panel.AddComponentParameter(102, "Style", PreWrapStyle);
          panel.AddAttribute(103, "ChildContent", (RenderFragment)(text =>
          {
            text.AddContent(104, entry.Text);
          }));
          panel.CloseComponent();

          panel.CloseElement();
        }
      }));
      panels.CloseComponent();
    }));
    card.CloseComponent();

    // Waiting items only offer a claim, which moves the conversation to a human without any
    // resolution text being required.
    if (item.Status == "Waiting")
    {
      card.OpenComponent<MudButton>(105);
      card.AddComponentParameter(106, "Disabled", _busy);
      card.AddComponentParameter(107, "Variant", Variant.Filled);
      card.AddComponentParameter(108, "Color", Color.Primary);
      card.AddComponentParameter(109, "StartIcon", SupportAgentIcon);
      card.AddComponentParameter(110, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClaimAsync(item)));
      card.AddAttribute(111, "ChildContent", (RenderFragment)(claim =>
      {
        claim.AddContent(112, L["HumanHandoffClaim"]);
      }));
      card.CloseComponent();
    }

    // Items being handled by a human get a hint, a draft resolution field and a resume button; the
    // field's value comes from _resolutions, so typing persists across re-renders and reloads.
    if (item.Status == "Human")
    {
      card.OpenComponent<MudAlert>(113);
      card.AddComponentParameter(114, "Severity", Severity.Info);
      card.AddComponentParameter(115, "Class", "mb-3");
      card.AddAttribute(116, "ChildContent", (RenderFragment)(hint =>
      {
        hint.AddContent(117, L["HumanHandoffRespondHint"]);
      }));
      card.CloseComponent();

      card.OpenComponent<MudTextField<string>>(119);
      card.AddComponentParameter(120, "Value", GetResolution(item.Id));
      card.AddComponentParameter(121, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SetResolution(item.Id, value)));
      card.AddComponentParameter(122, "Label", L["HumanHandoffResolution"].Value);
      card.AddComponentParameter(123, "Variant", Variant.Outlined);
      card.AddComponentParameter(124, "Lines", 2);
      card.AddComponentParameter(125, "MaxLength", 1000);
      card.AddComponentParameter(126, "Disabled", _busy);
      card.CloseComponent();

      card.OpenComponent<MudButton>(128);
      card.AddComponentParameter(129, "Class", "mt-3");
      // Resume stays disabled until the draft has at least three characters after trimming: "  ok
      // " trims to length 2 and keeps it disabled, while "done" enables it.
      card.AddComponentParameter(130, "Disabled", _busy || GetResolution(item.Id).Trim().Length < 3);
      card.AddComponentParameter(131, "Color", Color.Primary);
      card.AddComponentParameter(132, "Variant", Variant.Outlined);
      card.AddComponentParameter(133, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ResumeAsync(item)));
      card.AddAttribute(134, "ChildContent", (RenderFragment)(resume =>
      {
        resume.AddContent(135, L["HumanHandoffResume"]);
      }));
      card.CloseComponent();
    }
  }

  /// <summary>
  /// Returning the load task lets the first render show the progress bar while the list is fetched,
  /// followed by another render when it completes.
  /// </summary>
  protected override Task OnInitializedAsync()
  {
    return LoadAsync();
  }

  /// <summary>
  /// Loads the queue with the current _includeResumed flag. A non-success status and a network
  /// exception each set their own localized error, and _busy is cleared on every path.
  /// </summary>
  private async Task LoadAsync()
  {
    _busy = true;
    _error = null;
    try
    {
      using var response = SystemSupport
        ? await Api.ListSupportAsync(_includeResumed)
        : await Api.ListAsync(_includeResumed);
      if (response.IsSuccessStatusCode)
      {
        // A successful reply with no body is treated as an empty queue.
        _items = response.Content ?? [];
        return;
      }
      _error = L["HumanHandoffLoadError"];
    }
    catch (HttpRequestException)
    {
      _error = L["HumanHandoffNetworkError"];
    }
    finally
    {
      _busy = false;
    }
  }

  /// <summary>
  /// Claiming still sends whatever draft exists for the item through the same request shape as
  /// resuming, normally an empty string.
  /// </summary>
  private Task ClaimAsync(HumanHandoffResponse item)
  {
    return ApplyAsync(item, resume: false);
  }

  private async Task ResumeAsync(HumanHandoffResponse item)
  {
    // The dialog result is nullable; only an explicit yes continues, so dismissing the dialog or
    // choosing to keep it paused leaves the handoff unchanged.
    var confirmed = await Dialogs.ShowMessageBoxAsync(
      L["HumanHandoffResume"],
      L["HumanHandoffResumeConfirm"],
      yesText: L["HumanHandoffResume"],
      cancelText: L["HumanHandoffKeepPaused"]);
    if (confirmed == true)
    {
      await ApplyAsync(item, resume: true);
    }
  }

  /// <summary>
  /// Sends a claim or resume for one item, choosing among four API calls by SystemSupport and
  /// resume. Failures keep the draft so the operator can retry; success clears it, shows a snackbar
  /// and reloads.
  /// </summary>
  private async Task ApplyAsync(HumanHandoffResponse item, bool resume)
  {
    _busy = true;
    _error = null;
    try
    {
      // The revision read at load time goes with the request; when the server answers 409 Conflict
      // the page shows the conflict message, so the operator can refresh and see the newer state.
      var request = new HumanHandoffControlRequest(
        item.Revision,
        GetResolution(item.Id));
      using var response = SystemSupport
        ? resume
          ? await Api.ResumeSupportAsync(item.Id, request)
          : await Api.ClaimSupportAsync(item.Id, request)
        : resume
          ? await Api.ResumeAsync(item.Id, request)
          : await Api.ClaimAsync(item.Id, request);
      if (!response.IsSuccessStatusCode)
      {
        _error = response.StatusCode == System.Net.HttpStatusCode.Conflict
          ? L["HumanHandoffConflict"]
          : L["HumanHandoffActionError"];
        return;
      }
      // Clearing the draft before reloading means the resolution field starts empty if the item
      // later returns to Human.
      _resolutions.Remove(item.Id);
      Snackbar.Add(L["HumanHandoffUpdatedOk"], Severity.Success);
      // The reload runs inside this try; its own finally clears _busy first, and the outer finally
      // then clears it again.
      await LoadAsync();
    }
    catch (HttpRequestException)
    {
      _error = L["HumanHandoffNetworkError"];
    }
    finally
    {
      _busy = false;
    }
  }

  /// <summary>
  /// Ids without a draft map to an empty string, so the disable check can trim and measure the text
  /// directly.
  /// </summary>
  private string GetResolution(Guid id)
  {
    return _resolutions.GetValueOrDefault(id, string.Empty);
  }

  private void SetResolution(Guid id, string value)
  {
    _resolutions[id] = value;
  }

  /// <summary>
  /// Injected services are assigned by the framework before initialization, which is why these
  /// properties start as null-forgiven.
  /// </summary>
  [Inject]
  private IStringLocalizer<Strings> L { get; set; } = null!;

  [Inject]
  private ISnackbar Snackbar { get; set; } = null!;

  [Inject]
  private IDialogService Dialogs { get; set; } = null!;

  [Inject]
  private IHumanHandoffApi Api { get; set; } = null!;
}
