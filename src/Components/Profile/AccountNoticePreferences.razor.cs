using System.Net;
using Microsoft.AspNetCore.Components;

namespace SendMessageManagerFrontend.Components.Profile;

public partial class AccountNoticePreferences
{
    [Inject] private Services.IAccountNoticesApi Api { get; set; } = null!;

    private Services.AccountNoticeSettings? _settings;
    /// <summary>
    /// Guards SaveAsync so a second save cannot start while a load or save is still running; the
    /// finally blocks reset it on every path, including exceptions.
    /// </summary>
    private bool _busy;
    private string? _message;

    protected override Task OnInitializedAsync() => LoadAsync();

    private async Task LoadAsync()
    {
        _busy = true;
        try
        {
            using var response = await Api.GetAsync();
            // A failed status leaves _settings null, which makes SaveAsync return early until a
            // later load succeeds.
            _settings = response.IsSuccessStatusCode ? response.Content : null;
            _message = _settings is null ? "Não foi possível carregar suas preferências." : null;
        }
        catch (Exception)
        {
            _message = "Não foi possível carregar suas preferências.";
        }
        finally { _busy = false; }
    }

    private async Task SaveAsync()
    {
        if (_settings is null || _busy) return;
        _busy = true;
        try
        {
            using var response = await Api.SaveAsync(_settings);
            if (response.IsSuccessStatusCode && response.Content is not null)
            {
                // Replaces the local settings with the returned copy, so the next save sends what
                // the server reported back.
                _settings = response.Content;
                _message = "Preferências salvas. Nenhuma mensagem foi enviada por esta ação.";
            }
            else if (response.StatusCode == HttpStatusCode.Conflict)
            {
                // Clearing the settings blocks further saves after a conflict until the user
                // reloads.
                _settings = null;
                _message = "As preferências mudaram em outra sessão. Carregue novamente antes de editar.";
            }
            else _message = "Não foi possível salvar. Confira o fuso e os horários e tente novamente.";
        }
        catch (Exception)
        {
            // Here the outcome is unknown, so _settings is kept as edited rather than cleared.
            _message = "Não foi possível confirmar a atualização. Recarregue a página para conferir.";
        }
        finally { _busy = false; }
    }
}
