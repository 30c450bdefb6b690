/*
 * Renders a user's profile card by building the Blazor render tree by hand rather than from
 * markup. BuildRenderTree opens a MudPaper, and each nested component gets its content from the
 * next private method, passed as a RenderFragment: RenderCard, then RenderCardContent, then
 * RenderUserInfo. The card shows either the avatar image or a letter avatar, then the name and a
 * role badge. The avatar, the name and the roles all come from the component's parameters.
 */
namespace SendMessageManagerFrontend.Components.Profile
{
    using System.Collections.Generic;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.Extensions.Localization;
    using MudBlazor;
    using SendMessageManagerFrontend.Resources;

    /// <summary>
    /// Компонент для отображения аватара пользователя
    /// </summary>
    public class UserAvatarDisplay : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Strings> L { get; set; } = default!;

        /// <summary>
        /// URL аватара пользователя
        /// </summary>
        [Parameter]
        public string? AvatarUrl { get; set; }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        [Parameter]
        public string? Name { get; set; }

        /// <summary>
        /// Список ролей пользователя
        /// </summary>
        [Parameter]
        public IReadOnlySet<string>? Roles { get; set; }

        /// <summary>
        /// The sequence numbers run from 0 to 34 across all the methods and are never reused.
        /// Blazor's diffing matches frames by these numbers, so each one must be a fixed literal
        /// tied to its position in the code and must never be computed at run time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-6");
            builder.AddComponentParameter(2, "Elevation", 4);
            // The method group is cast to RenderFragment, so MudPaper invokes RenderCard when it
            // renders its child content.
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderCard);
            builder.CloseComponent();
        }

        private void RenderCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudStack>(4);
            builder.AddComponentParameter(5, "Spacing", 4);
            builder.AddComponentParameter(6, "AlignItems", (AlignItems?)AlignItems.Center);
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)RenderCardContent);
            builder.CloseComponent();
        }

        private void RenderCardContent(RenderTreeBuilder builder)
        {
            // A null or empty URL falls through to the letter avatar. Both branches are sized to
            // 80px, so the layout does not shift between them.
            if (!string.IsNullOrEmpty(AvatarUrl))
            {
                builder.OpenElement(8, "img");
                builder.AddAttribute(9, "src", AvatarUrl);
                builder.AddAttribute(10, "alt", "Avatar");
                builder.AddAttribute(11, "style", "width:80px;height:80px;object-fit:cover;object-position:center;border-radius:50%;");
                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<MudAvatar>(12);
                builder.AddComponentParameter(13, "Color", Color.Primary);
                builder.AddComponentParameter(14, "Variant", Variant.Filled);
                builder.AddComponentParameter(15, "Size", Size.Large);
                builder.AddComponentParameter(16, "Style", "width:80px;height:80px;font-size:2rem;");
                builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(avatar =>
                {
                    // The initial is the first UTF-16 character, upper-cased with the current
                    // culture. For example, "maria" gives "M", while a null or empty Name gives
                    // "U".
                    var initial = string.IsNullOrEmpty(Name) ? "U" : Name[0].ToString().ToUpper();
                    avatar.AddContent(18, initial);
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<MudStack>(19);
            builder.AddComponentParameter(20, "Spacing", 1);
            builder.AddComponentParameter(21, "AlignItems", (AlignItems?)AlignItems.Center);
            builder.AddComponentParameter(22, "ChildContent", (RenderFragment)RenderUserInfo);
            builder.CloseComponent();
        }

        private void RenderUserInfo(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(23);
            builder.AddComponentParameter(24, "Typo", Typo.h5);
            builder.AddComponentParameter(25, "Style", "font-weight: 700;");
            builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(name => name.AddContent(27, Name)));
            builder.CloseComponent();
            // Adds a whitespace-only markup node between the name and the role badge.
            builder.AddMarkupContent(28, "\n            ");

            // The null-conditional calls with "?? false" make a null Roles set count as having no
            // admin role. For example, {"guest", "admin"} gives Warning, and null or {"guest"}
            // gives Info.
            var roleColor = (Roles?.Contains("admin") ?? false) || (Roles?.Contains("super-admin") ?? false)
                ? Color.Warning
                : Color.Info;

            builder.OpenComponent<MudText>(29);
            builder.AddComponentParameter(30, "Typo", Typo.button);
            builder.AddComponentParameter(31, "Color", roleColor);
            builder.AddComponentParameter(32, "Style", "border: 1px solid; border-radius: 16px; padding: 2px 10px;");
            builder.AddComponentParameter(33, "ChildContent", (RenderFragment)(role => role.AddContent(34, GetPrimaryRole())));
            builder.CloseComponent();
        }

        /// <summary>
        /// Получить основную роль для отображения
        /// </summary>
        /// <returns>Основная роль</returns>
        private string GetPrimaryRole()
        {
            // The checks run in priority order: super-admin, then admin, then guest, and any other
            // or missing role falls back to "user". For example, {"admin", "super-admin"} returns
            // "super-admin", and {"editor"} returns "user".
            if (Roles == null) return "user";
            if (Roles.Contains("super-admin")) return "super-admin";
            if (Roles.Contains("admin")) return "admin";
            if (Roles.Contains("guest")) return "guest";
            return "user";
        }
    }
}
