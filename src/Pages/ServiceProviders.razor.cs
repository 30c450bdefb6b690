/*
 * A login-protected Blazor page that lists service providers, with the markup built by hand in
 * BuildRenderTree using MudBlazor components. On first render it loads the list through
 * AppointmentService. It then shows one of three views: loading skeletons, an empty-state panel,
 * or one card per provider with edit and delete buttons. Creating or editing opens
 * ServiceProviderDialog, and deleting asks for confirmation first. After a dialog closes without
 * being cancelled, or after a successful delete, the whole list is fetched again through
 * LoadProvidersAsync. That method is the only writer of the shared _providers and _isLoading
 * fields that the render reads.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Components;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/service-providers")]
public class ServiceProviders : ComponentBase
{
    /// <summary>
    /// Supplies every visible label by resource key. The injected properties are set by the
    /// framework before OnInitializedAsync runs, so null! only silences nullable warnings.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private AppointmentService AppointmentService { get; set; } = null!;

    /// <summary>
    /// Replaced wholesale by LoadProvidersAsync and read during rendering. It starts empty, so its
    /// count is 0 until the first load succeeds.
    /// </summary>
    private List<ServiceProviderResponse> _providers = new();
    /// <summary>
    /// Starts true so the first render, which happens before the async load finishes, shows
    /// skeletons rather than the empty-state panel.
    /// </summary>
    private bool _isLoading = true;

    /// <summary>
    /// Sequence numbers are tied to source position and must stay constant; the diff relies on
    /// them, so they are reused across loop iterations. Output order is title, subtitle, toolbar,
    /// then one of three state views, and finally the help button.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, nameof(MudText.Typo), Typo.h3);
        builder.AddComponentParameter(2, nameof(MudText.Style), "font-weight: 800;");
        builder.AddComponentParameter(3, nameof(MudText.ChildContent), (RenderFragment)(title =>
        {
            title.AddContent(4, L["NavServiceProviders"]);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, nameof(MudText.Class), "mt-2 mb-6");
        builder.AddComponentParameter(8, nameof(MudText.Color), Color.Secondary);
        builder.AddComponentParameter(9, nameof(MudText.ChildContent), (RenderFragment)(subtitle =>
        {
            // Unlike the other labels, this one passes the LocalizedString's Value explicitly;
            // both forms render the localized text.
            subtitle.AddContent(10, L["ServiceProvidersSubtitle"].Value);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudPaper>(12);
        builder.AddComponentParameter(13, nameof(MudPaper.Class), "pa-3 mb-4");
        builder.AddComponentParameter(14, nameof(MudPaper.Elevation), 1);
        builder.AddComponentParameter(15, nameof(MudPaper.ChildContent), (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(16);
            paper.AddComponentParameter(17, nameof(MudStack.Row), true);
            paper.AddComponentParameter(18, nameof(MudStack.AlignItems), AlignItems.Center);
            paper.AddComponentParameter(19, nameof(MudStack.Justify), Justify.SpaceBetween);
            paper.AddComponentParameter(20, nameof(MudStack.ChildContent), (RenderFragment)(stack =>
            {
                stack.OpenComponent<MudText>(21);
                stack.AddComponentParameter(22, nameof(MudText.Typo), Typo.h6);
                stack.AddComponentParameter(23, nameof(MudText.ChildContent), (RenderFragment)(count =>
                {
                    // Renders the number, a space, then the localized label; with 4 providers the
                    // heading reads "4 " followed by the label.
                    count.AddContent(24, _providers.Count);
                    count.AddContent(25, " ");
                    count.AddContent(26, L["ServiceProvidersCount"]);
                }));
                stack.CloseComponent();

                stack.OpenComponent<MudButton>(28);
                stack.AddComponentParameter(29, nameof(MudButton.Variant), Variant.Filled);
                stack.AddComponentParameter(30, nameof(MudButton.Color), Color.Primary);
                stack.AddComponentParameter(31, nameof(MudButton.StartIcon), Icons.Material.Filled.Add);
                // Creating the callback with this as receiver makes the page re-render after the
                // handler's task completes. The MouseEventArgs is dropped because OpenCreateDialog
                // takes no arguments.
                stack.AddComponentParameter(32, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, OpenCreateDialog));
                stack.AddComponentParameter(33, nameof(MudButton.ChildContent), (RenderFragment)(label =>
                {
                    label.AddContent(34, L["NewServiceProvider"]);
                }));
                stack.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();

        // The three branches are exclusive and loading wins. During a reload, any previously
        // loaded list is hidden behind the skeletons.
        if (_isLoading)
        {
            // Emits three identical placeholders; repeating sequence numbers 35–38 inside a loop
            // is allowed.
            for (var i = 0; i < 3; i++)
            {
                builder.OpenComponent<MudSkeleton>(35);
                builder.AddComponentParameter(36, nameof(MudSkeleton.Width), "100%");
                builder.AddComponentParameter(37, nameof(MudSkeleton.Height), "60px");
                builder.AddComponentParameter(38, nameof(MudSkeleton.Class), "mb-2");
                builder.CloseComponent();
            }
        }
        else if (_providers.Count == 0)
        {
            // Shown once loading has ended with no items. That includes a failed first load,
            // because _providers then stays empty while the error appears in the snackbar.
            builder.OpenComponent<MudPaper>(39);
            builder.AddComponentParameter(40, nameof(MudPaper.Class), "pa-6");
            builder.AddComponentParameter(41, nameof(MudPaper.Elevation), 1);
            builder.AddComponentParameter(42, nameof(MudPaper.ChildContent), (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(43);
                paper.AddComponentParameter(44, nameof(MudStack.AlignItems), AlignItems.Center);
                paper.AddComponentParameter(45, nameof(MudStack.Spacing), 3);
                paper.AddComponentParameter(46, nameof(MudStack.ChildContent), (RenderFragment)(stack =>
                {
                    stack.OpenComponent<MudText>(47);
                    stack.AddComponentParameter(48, nameof(MudText.Typo), Typo.h6);
                    stack.AddComponentParameter(49, nameof(MudText.Align), Align.Center);
                    stack.AddComponentParameter(50, nameof(MudText.ChildContent), (RenderFragment)(text =>
                    {
                        text.AddContent(51, L["NoServiceProviders"]);
                    }));
                    stack.CloseComponent();

                    stack.OpenComponent<MudText>(53);
                    stack.AddComponentParameter(54, nameof(MudText.Typo), Typo.body2);
                    stack.AddComponentParameter(55, nameof(MudText.Color), Color.Secondary);
                    stack.AddComponentParameter(56, nameof(MudText.Align), Align.Center);
                    stack.AddComponentParameter(57, nameof(MudText.ChildContent), (RenderFragment)(text =>
                    {
                        text.AddContent(58, L["NoServiceProvidersHelp"]);
                    }));
                    stack.CloseComponent();

                    stack.OpenComponent<MudButton>(60);
                    stack.AddComponentParameter(61, nameof(MudButton.Variant), Variant.Filled);
                    stack.AddComponentParameter(62, nameof(MudButton.Color), Color.Primary);
                    stack.AddComponentParameter(63, nameof(MudButton.StartIcon), Icons.Material.Filled.Add);
                    stack.AddComponentParameter(64, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, OpenCreateDialog));
                    stack.AddComponentParameter(65, nameof(MudButton.ChildContent), (RenderFragment)(label =>
                    {
                        label.AddContent(66, L["NewServiceProvider"]);
                    }));
                    stack.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            // One card per provider, in the order the service returned them. With no @key, the
            // diff matches cards by position.
            foreach (var provider in _providers)
            {
                builder.OpenComponent<MudPaper>(67);
                builder.AddComponentParameter(68, nameof(MudPaper.Class), "pa-3 mb-2");
                builder.AddComponentParameter(69, nameof(MudPaper.Elevation), 1);
                builder.AddComponentParameter(70, nameof(MudPaper.ChildContent), (RenderFragment)(paper =>
                {
                    paper.OpenComponent<MudStack>(71);
                    paper.AddComponentParameter(72, nameof(MudStack.Row), true);
                    paper.AddComponentParameter(73, nameof(MudStack.AlignItems), AlignItems.Center);
                    paper.AddComponentParameter(74, nameof(MudStack.Justify), Justify.SpaceBetween);
                    paper.AddComponentParameter(75, nameof(MudStack.ChildContent), (RenderFragment)(row =>
                    {
                        row.OpenComponent<MudStack>(76);
                        row.AddComponentParameter(77, nameof(MudStack.ChildContent), (RenderFragment)(info =>
                        {
                            info.OpenComponent<MudText>(78);
                            info.AddComponentParameter(79, nameof(MudText.Typo), Typo.body1);
                            info.AddComponentParameter(80, nameof(MudText.Style), "font-weight:600");
                            info.AddComponentParameter(81, nameof(MudText.ChildContent), (RenderFragment)(text =>
                            {
                                text.AddContent(82, provider.Name);
                            }));
                            info.CloseComponent();

                            // The specialty line is skipped entirely when the value is null, empty
                            // or only whitespace.
                            if (!string.IsNullOrWhiteSpace(provider.Specialty))
                            {
                                info.OpenComponent<MudText>(83);
                                info.AddComponentParameter(84, nameof(MudText.Typo), Typo.body2);
                                info.AddComponentParameter(85, nameof(MudText.Color), Color.Secondary);
                                info.AddComponentParameter(86, nameof(MudText.ChildContent), (RenderFragment)(text =>
                                {
                                    text.AddContent(87, provider.Specialty);
                                }));
                                info.CloseComponent();
                            }

                            if (!string.IsNullOrWhiteSpace(provider.PhoneNumber))
                            {
                                info.OpenComponent<MudText>(88);
                                info.AddComponentParameter(89, nameof(MudText.Typo), Typo.body2);
                                info.AddComponentParameter(90, nameof(MudText.Color), Color.Secondary);
                                info.AddComponentParameter(91, nameof(MudText.ChildContent), (RenderFragment)(text =>
                                {
                                    // Builds "+", the dial code, a space and the formatted number;
                                    // DialCode "55" with PhoneNumber "11987654321" shows "+55 (11)
                                    // 98765-4321".
                                    text.AddContent(92, "+");
                                    text.AddContent(93, ResolveDialCode(provider));
                                    text.AddContent(94, " ");
                                    text.AddContent(95, FormatPhone(provider.PhoneNumber));
                                }));
                                info.CloseComponent();
                            }

                            info.OpenComponent<MudText>(96);
                            info.AddComponentParameter(97, nameof(MudText.Typo), Typo.caption);
                            info.AddComponentParameter(98, nameof(MudText.Color), Color.Secondary);
                            info.AddComponentParameter(99, nameof(MudText.ChildContent), (RenderFragment)(text =>
                            {
                                text.AddContent(100, L["CreatedAt"]);
                                text.AddContent(101, ": ");
                                // In a .NET custom format, "/" is replaced by the current
                                // culture's date separator, so the slashes are not guaranteed in
                                // every culture.
                                text.AddContent(102, provider.CreatedAt.ToString("dd/MM/yyyy"));
                            }));
                            info.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MudStack>(104);
                        row.AddComponentParameter(105, nameof(MudStack.Row), true);
                        row.AddComponentParameter(106, nameof(MudStack.Spacing), 1);
                        row.AddComponentParameter(107, nameof(MudStack.ChildContent), (RenderFragment)(actions =>
                        {
                            actions.OpenComponent<MudIconButton>(108);
                            actions.AddComponentParameter(109, nameof(MudIconButton.Icon), Icons.Material.Filled.Edit);
                            actions.AddComponentParameter(110, nameof(MudIconButton.Size), Size.Small);
                            // The lambda captures the foreach variable, which is a fresh variable
                            // per iteration, so each button acts on its own provider.
                            actions.AddComponentParameter(111, nameof(MudIconButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenEditDialog(provider)));
                            actions.CloseComponent();

                            actions.OpenComponent<MudIconButton>(113);
                            actions.AddComponentParameter(114, nameof(MudIconButton.Icon), Icons.Material.Filled.Delete);
                            actions.AddComponentParameter(115, nameof(MudIconButton.Size), Size.Small);
                            actions.AddComponentParameter(116, nameof(MudIconButton.Color), Color.Error);
                            actions.AddComponentParameter(117, nameof(MudIconButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteProvider(provider)));
                            actions.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    paper.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        // Rendered in every state. The parameter name is passed as a string, so renaming PageKey
        // on the component would only fail at runtime.
        builder.OpenComponent<PageHelpButton>(118);
        builder.AddComponentParameter(119, "PageKey", "ServiceProviders");
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Runs once per page instance; the framework re-renders after this task completes, which
        // shows the loaded data.
        await LoadProvidersAsync();
    }

    private async Task LoadProvidersAsync()
    {
        // Setting the flag and calling StateHasChanged before the request shows skeletons during
        // reloads triggered by dialogs or deletes, not only at startup.
        _isLoading = true;
        StateHasChanged();

        // The whole list is replaced, not merged, so any provider removed on the server vanishes
        // here too. If this call throws, the error is shown and the previous list is kept.
        try
        {
            _providers = await AppointmentService.GetServiceProvidersAsync();
        }
        catch (Exception ex)
        {
            Snackbar.Add(ex.Message, Severity.Error);
        }
        finally
        {
            // The flag is cleared even on failure. No StateHasChanged is needed here because every
            // caller is either OnInitializedAsync or an EventCallback handler, and the framework
            // re-renders when those complete.
            _isLoading = false;
        }
    }

    /// <summary>
    /// Opens the dialog in create mode with no provider fields. The dialog itself saves the data;
    /// this page only decides whether to reload afterwards.
    /// </summary>
    private async Task OpenCreateDialog()
    {
        var parameters = new DialogParameters<ServiceProviderDialog>
        {
            { d => d.IsEditing, false }
        };

        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.Large,
            FullWidth = true
        };

        var dialog = await DialogService.ShowAsync<ServiceProviderDialog>(L["NewServiceProvider"], parameters, options);
        var result = await dialog.Result;

        // A null result is treated like a cancel. On success the full list is refetched rather
        // than the new item being inserted locally.
        if (result is not null && !result.Canceled)
        {
            await LoadProvidersAsync();
        }
    }

    private async Task OpenEditDialog(ServiceProviderResponse provider)
    {
        // Converts the provider's dial code to an ISO country code for the dialog. Any code
        // missing from the table falls back to "BR".
        var countryIsoCode = GetCountryIsoCodeFromDialCode(ResolveDialCode(provider));

        // Every editable field is copied from the list item already in memory, so the dialog
        // starts from the values of the last load, not from a fresh fetch.
        var parameters = new DialogParameters<ServiceProviderDialog>
        {
            { d => d.IsEditing, true },
            { d => d.ProviderId, provider.Id },
            { d => d.ProviderName, provider.Name },
            { d => d.ProviderSpecialty, provider.Specialty },
            { d => d.ProviderPhone, provider.PhoneNumber },
            { d => d.ProviderCountryIsoCode, countryIsoCode },
            { d => d.ProviderWorkStartTime, provider.WorkStartTime },
            { d => d.ProviderWorkEndTime, provider.WorkEndTime },
            { d => d.ProviderEnableMorningSummary, provider.EnableMorningSummary },
            { d => d.ProviderWorkDays, provider.WorkDays },
            { d => d.ProviderLunchStartTime, provider.LunchStartTime },
            { d => d.ProviderLunchEndTime, provider.LunchEndTime }
        };

        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.Large,
            FullWidth = true
        };

        var dialog = await DialogService.ShowAsync<ServiceProviderDialog>(L["EditServiceProvider"], parameters, options);
        var result = await dialog.Result;

        if (result is not null && !result.Canceled)
        {
            await LoadProvidersAsync();
        }
    }

    private async Task DeleteProvider(ServiceProviderResponse provider)
    {
        // The localized confirm text receives the provider name as format argument {0}; the call
        // resolves to true, false or null.
        var confirmed = await DialogService.ShowMessageBoxAsync(
            L["DeleteServiceProvider"],
            string.Format(L["DeleteServiceProviderConfirm"].Value, provider.Name),
            yesText: L["Delete"],
            cancelText: L["Cancel"]);

        // Comparing with true treats dismissal (null) the same as choosing Cancel (false).
        if (confirmed == true)
        {
            try
            {
                var success = await AppointmentService.DeleteServiceProviderAsync(provider.Id);
                // When the service reports false without throwing, no message is shown and the
                // list is not reloaded.
                if (success)
                {
                    Snackbar.Add(L["ServiceProviderDeleted"], Severity.Success);
                    await LoadProvidersAsync();
                }
            }
            catch (Exception ex)
            {
                // Reports the raw exception message. Because the list is not reloaded here, the
                // provider stays on screen.
                Snackbar.Add(ex.Message, Severity.Error);
            }
        }
    }
    /// <summary>
    /// The single source of the dial code for both the phone display and the edit dialog's country
    /// lookup, which keeps the two in agreement.
    /// </summary>
    private static string ResolveDialCode(ServiceProviderResponse provider)
    {
        return provider.DialCode;
    }

    /// <summary>
    /// Exact string match against a fixed table; "351" gives "PT". Any other value, including empty
    /// or null, falls through to "BR".
    /// </summary>
    private static string GetCountryIsoCodeFromDialCode(string dialCode)
    {
        return dialCode switch
        {
            "55"  => "BR",
            "54"  => "AR",
            "1"   => "US",
            "351" => "PT",
            "34"  => "ES",
            "52"  => "MX",
            "57"  => "CO",
            "56"  => "CL",
            "595" => "PY",
            "598" => "UY",
            "44"  => "GB",
            "49"  => "DE",
            "33"  => "FR",
            "39"  => "IT",
            "81"  => "JP",
            _     => "BR"
        };
    }
    /// <summary>
    /// Strips every non-digit, then chooses a mask by digit count; null or empty input returns "".
    /// </summary>
    private static string FormatPhone(string phone)
    {
        if (string.IsNullOrEmpty(phone)) return "";
        // "(11) 3456-7890" becomes "1134567890" here, so stored punctuation never affects the
        // length checks.
        var digits = new string(phone.Where(char.IsDigit).ToArray());
        // Eleven digits get a 2-digit area code, then 5 and 4 digits: "11987654321" becomes "(11)
        // 98765-4321".
        if (digits.Length == 11) return $"({digits[..2]}) {digits[2..7]}-{digits[7..]}";
        // Ten digits get a 2-4-4 split: "1134567890" becomes "(11) 3456-7890".
        if (digits.Length == 10) return $"({digits[..2]}) {digits[2..6]}-{digits[6..]}";
        // Any other length, such as 9 or 12 digits, is returned as bare digits; input with no
        // digits yields "".
        return digits;
    }
}
