/*
 * Runs a three-step email change inside a MudBlazor dialog: submit the new address, confirm a
 * WhatsApp code, then confirm an email code. Each step method shares the same pattern on the
 * fields below: it clears the error, sets the loading flag, calls `AuthApi`, and on success moves
 * `_currentStep` forward. On failure it stores the server's error text or a localized fallback.
 * The final step closes the dialog with a positive result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs
{
    public partial class EmailChangeDialog : ComponentBase
    {
        /// <summary>
        /// Cascaded dialog instance used to end the dialog, either as OK after the email code
        /// succeeds or as canceled.
        /// </summary>
        [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;

        [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
        [Inject] private ISnackbar Snackbar { get; set; } = null!;
        [Inject] private IAuthApi AuthApi { get; set; } = null!;

        [Inject] private IDialogService DialogService { get; set; } = null!;

        /// <summary>
        /// Starts at 1, becomes 2 after `StartEmailChange` succeeds and 3 after the WhatsApp code
        /// is accepted; no method moves it back.
        /// </summary>
        private int _currentStep = 1;
        private string _newEmail = "";
        private string _whatsAppCode = "";
        private string _emailCode = "";
        private bool _isLoading = false;
        private string _errorMessage = "";

        private async Task StartEmailChange()
        {
            // This is only a minimal check: any non-blank text containing '@' passes, so "a@" is
            // accepted. A failure returns before the loading flag is set or the API is called.
            if (string.IsNullOrWhiteSpace(_newEmail) || !_newEmail.Contains('@'))
            {
                _errorMessage = L["InvalidEmail"];
                return;
            }

            _isLoading = true;
            _errorMessage = "";

            try
            {
                var request = new StartEmailChangeRequest(_newEmail);
                var response = await AuthApi.StartEmailChangeAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    _currentStep = 2;
                }
                else
                {
                    // Prefers the error body returned by the API and falls back to the localized
                    // generic message when that content is null.
                    _errorMessage = response.Error.GetResponseContent() ?? L["OperationFailed"];
                }
            }
            catch (Exception ex)
            {
                // Thrown exceptions, such as transport errors, leave the step unchanged and show
                // the exception message after a localized prefix.
                _errorMessage = $"{L["ErrorWithDetailPrefix"]}: {ex.Message}";
            }
            finally
            {
                // Runs on success, failure and exception alike, so the loading flag is always
                // cleared and the view re-rendered.
                _isLoading = false;
                StateHasChanged();
            }
        }

        private async Task VerifyWhatsAppCode()
        {
            if (string.IsNullOrWhiteSpace(_whatsAppCode))
            {
                _errorMessage = L["VerificationCodeRequired"];
                return;
            }

            _isLoading = true;
            _errorMessage = "";

            try
            {
                var verifyRequest = new VerifyCodeRequest(_whatsAppCode);
                var verifyResponse = await AuthApi.VerifyWhatsAppCodeAsync(verifyRequest);

                if (verifyResponse.IsSuccessStatusCode)
                {
                    // Reached only after the server accepts the WhatsApp code.
                    _currentStep = 3;
                }
                else
                {
                    _errorMessage = verifyResponse.Error.GetResponseContent() ?? L["OperationFailed"];
                }
            }
            catch (Exception ex)
            {
                _errorMessage = $"{L["ErrorWithDetailPrefix"]}: {ex.Message}";
            }
            finally
            {
                _isLoading = false;
                StateHasChanged();
            }
        }

        private async Task VerifyEmailCode()
        {
            if (string.IsNullOrWhiteSpace(_emailCode))
            {
                _errorMessage = L["VerificationCodeRequired"];
                return;
            }

            _isLoading = true;
            _errorMessage = "";

            try
            {
                var request = new VerifyCodeRequest(_emailCode);
                var response = await AuthApi.VerifyEmailCodeAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    // Completion is reported with a snackbar and `Ok(true)`, so the caller can
                    // tell a finished change from a cancel. The finally block still runs after
                    // `Close`.
                    Snackbar.Add(L["EmailChangeSuccess"], Severity.Success);
                    MudDialog.Close(DialogResult.Ok(true));
                }
                else
                {
                    _errorMessage = response.Error.GetResponseContent() ?? L["OperationFailed"];
                }
            }
            catch (Exception ex)
            {
                _errorMessage = $"{L["ErrorWithDetailPrefix"]}: {ex.Message}";
            }
            finally
            {
                _isLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Cancels at any step without calling the API.
        /// </summary>
        private void Cancel() => MudDialog.Cancel();
    }
}
