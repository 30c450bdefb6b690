/*
 * Code-behind for a MudBlazor dialog that shows one contact, captured from its parameter when the
 * dialog first initializes, and closes through the cascaded dialog instance.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Dialogs;

public partial class ContactDetailDialog
{
    [CascadingParameter]
    private IMudDialogInstance MudDialog { get; set; } = null!;

    [Parameter] public ContactDto Contact { get; set; } = null!;

    private ContactDto _contact = null!;

    protected override void OnInitialized()
    {
        // Set only once, so later changes to the parameter leave this reference unchanged.
        _contact = Contact;
    }

    private static string ResolveDialCode(ContactDto contact)
    {
        return contact.DialCode;
    }

    /// <summary>
    /// Closes the dialog as canceled.
    /// </summary>
    private void Cancel() => MudDialog.Cancel();
}
