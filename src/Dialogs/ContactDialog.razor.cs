/*
 * Renders a contact form inside a MudBlazor dialog and returns the entered contact to whoever
 * opened the dialog. OnInitializedAsync copies the incoming Contact and TagsInput parameters into
 * private fields and then fetches the sexual-orientation options. BuildRenderTree binds every
 * input to those fields through ValueChanged callbacks. Save re-checks the two required fields,
 * turns the tags text, date and selected option back into DTO types, and closes the dialog with a
 * fresh CreateContactDto. Cancel closes it with no result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Blazored.LocalStorage;
using SendMessageManagerFrontend.DTOs;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public class ContactDialog : ComponentBase
{
    [Inject] private IContactApi ContactApi { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    /// <summary>
    /// The defaults fill the DTO's two positional arguments with empty strings. Judging by Save's
    /// constructor call, these are phone number and then name.
    /// </summary>
    [Parameter] public CreateContactDto Contact { get; set; } = new("", "");
    [Parameter] public bool IsEditing { get; set; }
    /// <summary>
    /// Raw text for the tags field. Tags arrive and leave as one delimited string, which Save
    /// splits.
    /// </summary>
    [Parameter] public string TagsInput { get; set; } = "";

    /// <summary>
    /// Working contact that the text fields read from and write to. OnInitializedAsync replaces it
    /// with the Contact parameter.
    /// </summary>
    private CreateContactDto _editContact = new("", "");
    private string _tagsInput = "";
    private List<SexualOrientationDto> _sexualOrientations = [];
    /// <summary>
    /// The date picker works with DateTime?, so the contact's birthday is held here as a DateTime
    /// at midnight and converted back in Save.
    /// </summary>
    private DateTime? _birthdayDate;
    /// <summary>
    /// The select uses string values, so the orientation id is kept as text and parsed back to a
    /// Guid in Save.
    /// </summary>
    private string? _selectedOrientationId;
    /// <summary>
    /// In the pattern, each 0 is a digit slot and unfilled slots show '_'. With CleanDelimiters,
    /// typing "(11) 98765-4321" should leave the bound value as "11987654321", without brackets,
    /// space or dash.
    /// </summary>
    private readonly PatternMask _phoneMask = new("(00) 00000-0000")
    {
        Placeholder = '_',
        CleanDelimiters = true
    };

    /// <summary>
    /// The integer sequence numbers let Blazor's diff match each frame to its source position
    /// across renders. They must stay fixed per call site and must not be computed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudTextField<string>>(2);
            content.AddComponentParameter(3, "Label", L["NameRequired"].Value);
            content.AddComponentParameter(4, "Class", "mb-3");
            content.AddComponentParameter(5, "Required", true);
            content.AddComponentParameter(6, "Immediate", true);
            content.AddComponentParameter(7, "Value", _editContact.Name);
            // Each ValueChanged callback writes the new value straight into the backing field.
            // Because the callback is created with this as receiver, the dialog re-renders
            // afterwards.
            content.AddComponentParameter(8, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _editContact.Name = value));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(10);
            content.AddComponentParameter(11, "Mask", _phoneMask);
            content.AddComponentParameter(12, "Label", L["PhoneRequired"].Value);
            content.AddComponentParameter(13, "Class", "mb-3");
            content.AddComponentParameter(14, "Required", true);
            content.AddComponentParameter(15, "Immediate", true);
            content.AddComponentParameter(16, "Value", _editContact.PhoneNumber);
            content.AddComponentParameter(17, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _editContact.PhoneNumber = value));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(19);
            content.AddComponentParameter(20, "Label", L["DialCodeLabel"].Value);
            content.AddComponentParameter(21, "Class", "mb-3");
            content.AddComponentParameter(22, "Placeholder", L["DialCodePlaceholder"].Value);
            content.AddComponentParameter(23, "Value", _editContact.DialCode);
            content.AddComponentParameter(24, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _editContact.DialCode = value));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(26);
            content.AddComponentParameter(27, "Label", L["Email"].Value);
            content.AddComponentParameter(28, "Class", "mb-3");
            content.AddComponentParameter(29, "InputType", InputType.Email);
            content.AddComponentParameter(30, "Value", _editContact.Email);
            content.AddComponentParameter(31, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _editContact.Email = value));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(33);
            content.AddComponentParameter(34, "Label", L["Company"].Value);
            content.AddComponentParameter(35, "Class", "mb-3");
            content.AddComponentParameter(36, "Value", _editContact.Company);
            content.AddComponentParameter(37, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _editContact.Company = value));
            content.CloseComponent();

            content.OpenComponent<MudDatePicker>(39);
            content.AddComponentParameter(40, "Label", L["Birthday"].Value);
            content.AddComponentParameter(41, "Class", "mb-3");
            content.AddComponentParameter(42, "Editable", true);
            content.AddComponentParameter(43, "Date", _birthdayDate);
            content.AddComponentParameter(44, "DateChanged",
                EventCallback.Factory.Create<DateTime?>(this, value => _birthdayDate = value));
            content.CloseComponent();

            content.OpenComponent<MudSelect<string>>(46);
            content.AddComponentParameter(47, "Label", L["SexualOrientation"].Value);
            content.AddComponentParameter(48, "Class", "mb-3");
            content.AddComponentParameter(49, "Clearable", true);
            content.AddComponentParameter(50, "Value", _selectedOrientationId);
            content.AddComponentParameter(51, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _selectedOrientationId = value));
            content.AddComponentParameter(52, "ChildContent", (RenderFragment)(items =>
            {
                // One option is built per loaded orientation, all from call site 53. If loading
                // failed, the list is empty and the select shows no options.
                foreach (var so in _sexualOrientations)
                {
                    items.OpenComponent<MudSelectItem<string>>(53);
                    items.AddComponentParameter(54, "Value", so.Id.ToString());
                    items.AddComponentParameter(55, "ChildContent", (RenderFragment)(text => text.AddContent(56, so.NamePt)));
                    items.CloseComponent();
                }
            }));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(58);
            content.AddComponentParameter(59, "Label", L["Notes"].Value);
            content.AddComponentParameter(60, "Lines", 3);
            content.AddComponentParameter(61, "Class", "mb-3");
            content.AddComponentParameter(62, "Value", _editContact.Notes);
            content.AddComponentParameter(63, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _editContact.Notes = value));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(65);
            content.AddComponentParameter(66, "Label", L["TagsComma"].Value);
            content.AddComponentParameter(67, "Placeholder", L["TagsPlaceholder"].Value);
            content.AddComponentParameter(68, "Class", "mb-3");
            content.AddComponentParameter(69, "Value", _tagsInput);
            content.AddComponentParameter(70, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _tagsInput = value));
            content.CloseComponent();
        }));
        builder.AddComponentParameter(71, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(72);
            actions.AddComponentParameter(73, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddComponentParameter(74, "ChildContent", (RenderFragment)(text => text.AddContent(75, L["Cancel"].Value)));
            actions.CloseComponent();

            actions.OpenComponent<MudButton>(77);
            actions.AddComponentParameter(78, "Variant", Variant.Filled);
            actions.AddComponentParameter(79, "Color", Color.Primary);
            actions.AddComponentParameter(80, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            actions.AddComponentParameter(81, "ChildContent", (RenderFragment)(text => text.AddContent(82, L["Save"].Value)));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // These fields are set before the await, so the first render, which happens while the
        // request is pending, already shows the incoming values.
        _editContact = Contact;
        _tagsInput = TagsInput;
        // The birthday is rebuilt from year, month and day only. For example, a birthday of
        // 1990-05-17 becomes the DateTime 1990-05-17 00:00.
        _birthdayDate = Contact.Birthday.HasValue ? new DateTime(Contact.Birthday.Value.Year, Contact.Birthday.Value.Month, Contact.Birthday.Value.Day) : null;
        _selectedOrientationId = Contact.SexualOrientationId?.ToString();

        try
        {
            // A non-success status or null content leaves the list empty. Any exception is caught
            // and ignored with the same result, so the form still opens.
            var response = await ContactApi.GetSexualOrientationsAsync();
            if (response.IsSuccessStatusCode && response.Content != null)
            {
                _sexualOrientations = response.Content;
            }
        }
        catch { }
    }

    private void Cancel() => MudDialog.Cancel();

    /// <summary>
    /// Required and Immediate only mark the fields in the UI. This method is what actually blocks
    /// saving. On a blank name or phone it returns without closing, so the dialog stays open.
    /// </summary>
    private void Save()
    {
        if (string.IsNullOrWhiteSpace(_editContact.Name) || string.IsNullOrWhiteSpace(_editContact.PhoneNumber))
            return;

        // Commas, semicolons and pipes all separate tags. RemoveEmptyEntries does not drop
        // whitespace-only pieces, so a filter after Trim is still needed. For example, "vip;
        // work,,  |x" splits to "vip", " work", "  ", "x", trims to "vip", "work", "", "x", and
        // ends as vip, work, x.
        var tags = _tagsInput.Split([',', ';', '|'], StringSplitOptions.RemoveEmptyEntries)
            .Select(t => t.Trim())
            .Where(t => !string.IsNullOrEmpty(t))
            .ToList();

        // Drops the time part the date picker carries. A cleared picker gives a null birthday.
        DateOnly? birthday = _birthdayDate.HasValue
            ? new DateOnly(_birthdayDate.Value.Year, _birthdayDate.Value.Month, _birthdayDate.Value.Day)
            : null;

        // A cleared select (null or empty) or text that is not a Guid both give a null
        // orientation.
        Guid? orientationId = !string.IsNullOrEmpty(_selectedOrientationId) && Guid.TryParse(_selectedOrientationId, out var soId)
            ? soId
            : null;

        var dialCode = _editContact.DialCode;

        // The first two positional arguments are phone then name, the reverse of how the form
        // lists them. The dial code is passed through without trimming.
        var contact = new CreateContactDto(
            _editContact.PhoneNumber,
            _editContact.Name,
            _editContact.Email,
            _editContact.Company,
            tags: tags,
            notes: _editContact.Notes,
            dialCode: dialCode,
            birthday: birthday,
            sexualOrientationId: orientationId);

        // The caller receives this new DTO as the dialog result's data.
        MudDialog.Close(DialogResult.Ok(contact));
    }
}
