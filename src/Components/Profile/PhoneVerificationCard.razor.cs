namespace SendMessageManagerFrontend.Components.Profile
{
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Localization;

    /// <summary>
    /// Card de verificação de telefone via WhatsApp.
    /// Exibe o formulário para inserir o número e o código de verificação.
    /// </summary>
    public partial class PhoneVerificationCard
    {
        /// <summary>Indica se a verificação acabou de ser concluída com sucesso.</summary>
        [Parameter]
        public bool Verified { get; set; }

        /// <summary>Indica se deve mostrar o formulário de telefone.</summary>
        [Parameter]
        public bool ShowPhoneForm { get; set; }

        /// <summary>Indica se o usuário possui telefone verificado.</summary>
        [Parameter]
        public bool IsPhoneVerified { get; set; }

        /// <summary>Número de telefone informado pelo usuário.</summary>
        [Parameter]
        public string PhoneNumber { get; set; } = "";

        [Parameter]
        public EventCallback<string> PhoneNumberChanged { get; set; }

        /// <summary>Indica se o código de verificação já foi enviado.</summary>
        [Parameter]
        public bool CodeSent { get; set; }

        /// <summary>Indica se uma operação está em andamento.</summary>
        [Parameter]
        public bool IsLoading { get; set; }

        /// <summary>Código de verificação informado pelo usuário.</summary>
        [Parameter]
        public string Code { get; set; } = "";

        [Parameter]
        public EventCallback<string> CodeChanged { get; set; }

        /// <summary>Tempo restante para reenvio do código (em segundos).</summary>
        [Parameter]
        public int ResendCooldown { get; set; }

        /// <summary>Código do país selecionado no formulário de telefone.</summary>
        [Parameter]
        public string SelectedCountryCode { get; set; } = "BR";

        [Parameter]
        public EventCallback<string> SelectedCountryCodeChanged { get; set; }

        /// <summary>Mensagem de erro a ser exibida.</summary>
        [Parameter]
        public string? Error { get; set; }

        /// <summary>Callback invocado ao enviar o código de verificação.</summary>
        [Parameter]
        public EventCallback SendCodeCallback { get; set; }

        /// <summary>Callback invocado ao verificar o código.</summary>
        [Parameter]
        public EventCallback VerifyCodeCallback { get; set; }

        /// <summary>Callback invocado ao reenviar o código.</summary>
        [Parameter]
        public EventCallback ResendCodeCallback { get; set; }

        /// <summary>Callback invocado ao dispensar a mensagem de sucesso.</summary>
        [Parameter]
        public EventCallback DismissCallback { get; set; }

        /// <summary>
        /// Injected by the framework before the first render, so it is not null when the markup
        /// reads it.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resources.Strings> L { get; set; } = null!;

        /// <summary>
        /// These handlers only forward to the parent. The parent holds the loading, code-sent and
        /// cooldown state and must pass it back in through the parameters. An unset callback does
        /// nothing.
        /// </summary>
        private Task SendCode() => SendCodeCallback.InvokeAsync();
        private Task VerifyCode() => VerifyCodeCallback.InvokeAsync();
        private Task ResendCode() => ResendCodeCallback.InvokeAsync();
        private Task Dismiss() => DismissCallback.InvokeAsync();

        /// <summary>
        /// Formata o número de telefone removendo caracteres não numéricos,
        /// e retornando no padrão (XX) XXXXX-XXXX ou (XX) XXXX-XXXX.
        /// </summary>
        private static string FormatPhone(string phone)
        {
            // Null or empty input yields an empty string, so the "code sent" text shows no number
            // instead of failing.
            if (string.IsNullOrEmpty(phone)) return "";
            // Only digits are kept, so "+55 (11) 98765-4321" becomes "5511987654321". Its 13
            // digits match neither branch and are shown unformatted.
            var digits = new string(phone.Where(char.IsDigit).ToArray());
            // Eleven digits split 2/5/4, e.g. "11987654321" gives "(11) 98765-4321".
            if (digits.Length == 11)
                return $"({digits[..2]}) {digits[2..7]}-{digits[7..]}";
            // Ten digits split 2/4/4, e.g. "1132654321" gives "(11) 3265-4321".
            if (digits.Length == 10)
                return $"({digits[..2]}) {digits[2..6]}-{digits[6..]}";
            // Any other length is returned as bare digits, with no grouping and no country prefix.
            return digits;
        }
    }
}
