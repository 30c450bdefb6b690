/*
 * Drives the profile page end to end against the shared store. Each test signs a user in with its
 * own email, renders the page and acts through its cards and dialogs. It then checks both the
 * stored user or store entries and what the page shows. OpenProfileAsync renders the page and
 * waits for it to settle, and the caller owns and disposes the returned context. Tests that need a
 * second visit, after a logout or a status change, open a new context with the same email and
 * reach the same stored user. Codes the app sends are read back from the store to finish each
 * verification step.
 */
using System.IO.Compression;
using System.Reflection;
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Components.Profile;
using SendMessageManagerFrontend.Resources;
using static SendMessageManagerFrontend.Tests.Ui;

namespace SendMessageManagerFrontend.Tests;

public class ProfileTests(StandIn standIn) : IClassFixture<StandIn>
{

    /// <summary>
    /// Both helpers delegate to Ui, so the tests can call them without a prefix.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text, string scope = "") => Ui.Button(app, text, scope);

    private static TResult Wait<TResult>(IRenderedComponent<App> app, Func<TResult?> get) where TResult : class => Ui.Wait(app, get);

    /// <summary>
    /// Waits up to ten seconds for the notice-preferences fieldset and then for MainLayout to
    /// settle, so the cards are loaded before a test clicks them. The returned context is not
    /// disposed here.
    /// </summary>
    private static async Task<(AppTestContext Ctx, Backend.StoredUser User, IRenderedComponent<App> App)> OpenProfileAsync(StandIn standIn, string email)
    {
        var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, email);
        var app = ctx.RenderApp("profile");
        app.WaitForElement(".notice-preferences fieldset", TimeSpan.FromSeconds(10));
        await Ui.SettleAsync<Layout.MainLayout>(app);
        return (ctx, user, app);
    }

    [Fact]
    public async Task NameIsChanged()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "name@x");
        await using var _ = ctx;

        // The first button of the info card opens the name editor; the index ties the test to the
        // card's button order.
        app.FindComponent<ProfileInfoCard>().FindAll("button")[0].Click();
        app.FindComponent<ProfileInfoCard>().Find("input").Change("Maria Souza");
        Button(app, T(ctx, "Save")).Click();

        // The stored user object is checked first, then the card, which re-renders from the saved
        // value.
        app.WaitForAssertion(() => Assert.Equal("Maria Souza", user.Name));
        app.WaitForAssertion(() => Assert.Contains("Maria Souza", app.FindComponent<ProfileInfoCard>().Markup));
    }

    [Fact]
    public async Task EmailIsChangedWithAWhatsAppCodeThenAnEmailCodeAndWrongCodesAreRefused()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "old@x");
        await using var _ = ctx;

        // The second button of the info card opens the email change form.
        app.FindComponent<ProfileInfoCard>().FindAll("button")[1].Click();
        app.WaitForElement("input[data-testid=email-change-newemail]").Change("new@x");
        Button(app, T(ctx, "SendCodes")).Click();
        // The sent codes are read back from this user's EmailChanges entry, and Wait retries until
        // that entry exists.
        var change = Wait(app, () => standIn.Store.EmailChanges.GetValueOrDefault(user.Id));

        app.WaitForElement("input[data-testid=email-change-whatsapp]").Change("wrong");
        Button(app, T(ctx, "VerifyWhatsAppCode")).Click();
        // A wrong WhatsApp code shows the error, and the flow stays on the WhatsApp step.
        app.WaitForAssertion(() => Assert.Contains("Código inválido.", app.Find(".mud-alert-text-error").TextContent));
        app.Find("input[data-testid=email-change-whatsapp]").Change(change!.WhatsAppCode);
        Button(app, T(ctx, "VerifyWhatsAppCode")).Click();

        // The email-code field appears only once the WhatsApp code has been accepted, so these
        // steps must run in this order.
        app.WaitForElement("input[data-testid=email-change-code]").Change("000000x");
        Button(app, T(ctx, "ConfirmEmailChange")).Click();
        app.WaitForAssertion(() => Assert.Contains("Código inválido.", app.Find(".mud-alert-text-error").TextContent));
        // A refused email code leaves the stored address unchanged.
        Assert.Equal("old@x", user.Email);
        app.Find("input[data-testid=email-change-code]").Change(change.EmailCode!);
        Button(app, T(ctx, "ConfirmEmailChange")).Click();

        app.WaitForAssertion(() => Assert.Equal("new@x", user.Email));
        app.WaitForAssertion(() => Assert.Contains("new@x", app.FindComponent<ProfileInfoCard>().Markup));
    }

    [Fact]
    public async Task PhoneIsChangedThroughTheDialogWithTheSentCodeAfterAWrongOne()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "phone-change@x");
        await using var _ = ctx;

        // The dialog re-renders each second while the resend cooldown runs, so each step finds its element afresh.
        void Act(string selector, Action<IElement> act) => app.WaitForAssertion(() => app.InvokeAsync(() => act(app.Find(selector))).GetAwaiter().GetResult());
        void Click(string text) => app.WaitForAssertion(() => app.InvokeAsync(() =>
            app.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == T(ctx, text)).Click()).GetAwaiter().GetResult());
        // The card's first button opens the phone dialog.
        app.FindComponent<PhoneFormCard>().Find("button").Click();
        Click("ChangeNumberLabel");
        Act(".mud-dialog .phone-number input", e => e.Change("11977776666"));
        Click("SendCodeViaWhatsApp");
        app.WaitForAssertion(() => Assert.True(standIn.Store.PhoneCodes.ContainsKey(user.Id)));
        // The code and the number it went to are read from the store; the typed 11977776666 was
        // stored with 55 in front of it.
        var (phone, sent) = standIn.Store.PhoneCodes[user.Id];
        Assert.Equal("5511977776666", phone);

        // Picks a code that always differs from the sent one, so this attempt is refused whatever
        // code was sent.
        Act(".mud-dialog .code-input input", e => e.Change(sent == "000000" ? "111111" : "000000"));
        Click("Verify");
        app.WaitForAssertion(() => Assert.Contains("Código inválido.", app.Find(".mud-dialog .mud-alert").TextContent));
        // The refused code leaves the stored number as it was.
        Assert.Equal("5511999990000", user.PhoneNumber);
        Act(".mud-dialog .code-input input", e => e.Change(sent));
        Click("Verify");
        Click("Continue");

        // After Verify and Continue, the new number is on the user and the card shows it formatted
        // as 97777-6666.
        app.WaitForAssertion(() => Assert.Equal("5511977776666", user.PhoneNumber));
        app.WaitForAssertion(() => Assert.Contains("97777-6666", app.FindComponent<PhoneFormCard>().Markup));
    }

    [Fact]
    public async Task AnUnverifiedPhoneIsVerifiedThroughThePhoneCards()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "phone-verify@x");
        (user.PhoneNumber, user.PhoneVerified) = (null, false);
        // The user starts with no number and unverified, so the number is typed into the card's
        // editable input below.
        var app = ctx.RenderApp("profile");
        app.WaitForElement(".notice-preferences fieldset", TimeSpan.FromSeconds(10));
        await Ui.SettleAsync<Layout.MainLayout>(app);

        // Only an input that is neither hidden nor read-only takes the number.
        app.FindComponent<PhoneFormCard>().Find("input:not([type=hidden]):not([readonly])").Change("11955554444");
        Button(app, T(ctx, "SendCodeViaWhatsApp")).Click();
        // Waits with the timeout that ContactsTests uses.
        app.WaitForAssertion(() => Assert.True(standIn.Store.PhoneCodes.ContainsKey(user.Id)), ContactsTests.Wait);
        var (phone, sent) = standIn.Store.PhoneCodes[user.Id];
        Assert.Equal("5511955554444", phone);
        // The stand-in holds the code before the page has its answer: type it once the card asks for it.
        IElement Verify() => app.FindComponent<PhoneVerificationCard>().FindAll("button").Single(b => b.TextContent.Trim() == T(ctx, "Verify"));
        Ui.Do(app, () =>
        {
            Assert.False(Verify().HasAttribute("disabled"));
            app.FindComponent<PhoneVerificationCard>().Find("input").Change(sent);
        });
        Ui.Do(app, () => Verify().Click());

        app.WaitForAssertion(() => Assert.True(user.PhoneVerified), ContactsTests.Wait);
        Assert.Equal("5511955554444", user.PhoneNumber);
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "PhoneVerifiedSuccess"), app.FindComponent<PhoneVerificationCard>().Markup), ContactsTests.Wait);
    }

    [Fact]
    public async Task AStoredUnverifiedPhoneGetsItsCodeWithoutASecondDialCode()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "phone-stored@x");
        (user.PhoneNumber, user.PhoneVerified) = ("5511955554444", false);
        // The stored number already carries the 55 prefix.
        var app = ctx.RenderApp("profile");
        app.WaitForElement(".notice-preferences fieldset", TimeSpan.FromSeconds(10));
        await Ui.SettleAsync<Layout.MainLayout>(app);

        Button(app, T(ctx, "SendCodeViaWhatsApp")).Click();
        app.WaitForAssertion(() => Assert.True(standIn.Store.PhoneCodes.ContainsKey(user.Id)), ContactsTests.Wait);
        // The code goes to the stored number exactly as stored, so 55 is not added a second time.
        Assert.Equal("5511955554444", standIn.Store.PhoneCodes[user.Id].Phone);
    }

    [Fact]
    public async Task TimeZoneIsChosenFromTheListAndStored()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "zone@x");
        await using var _ = ctx;

        // The card's button enters edit mode; settling lets the select render before it is opened.
        app.FindComponent<TimeZoneCard>().Find("button").Click();
        await Ui.SettleAsync<TimeZoneCard>(app);
        app.FindComponent<TimeZoneCard>().Find(".mud-input-control.mud-select").MouseDown();
        // The option is found by its position in the provider's list, which assumes the popover
        // lists the zones in the same order.
        var zone = Services.TimeZoneProvider.GetAll().FindIndex(z => z.Value == "Asia/Tokyo");
        Wait(app, () => app.FindAll(".mud-popover-open .mud-list-item").ElementAtOrDefault(zone)).Click();
        Button(app, T(ctx, "Save")).Click();

        app.WaitForAssertion(() => Assert.Equal("Asia/Tokyo", user.TimeZone));
        // After saving, the card's paragraph shows the provider's label for that zone.
        app.WaitForAssertion(() => Assert.Equal(Services.TimeZoneProvider.GetAll()[zone].Label, app.FindComponent<TimeZoneCard>().Find("p").TextContent));
    }

    [Fact]
    public async Task ThemeSwitchIsStoredAndTheLayoutFollows()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "theme@x");
        await using var _ = ctx;
        // The layout starts in light mode, so only the switch below can turn dark mode on.
        Assert.False(app.FindComponent<MudThemeProvider>().Instance.IsDarkMode);

        app.FindComponent<ThemeCard>().Find("input[type=checkbox]").Change(true);

        app.WaitForAssertion(() => Assert.Equal("dark", user.Theme));
        app.WaitForAssertion(() => Assert.True(app.FindComponent<MudThemeProvider>().Instance.IsDarkMode));
    }

    [Fact]
    public async Task AvatarIsUploadedCroppedDownloadedAndRemovedAndTheLayoutFollows()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "avatar@x");
        await using var _ = ctx;
        // The private nested CropParams record is the result type of the page's crop interop call.
        var cropParams = typeof(Pages.Profile).GetNestedType("CropParams", BindingFlags.NonPublic)!;
        // The page reads the crop through a private record, so the interop answer is set up by reflection.
        var setup = typeof(BunitJSInterop).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
            .Single(m => m.Name == "Setup" && m.IsGenericMethodDefinition
                && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(BunitJSInterop), typeof(string), typeof(object[])]))
            .MakeGenericMethod(cropParams).Invoke(null, [ctx.JSInterop, "avatarCrop.getCropParams", new object[] { "avatar-crop-area" }])!;
        // Builds a CropParams from five numeric arguments and makes it the answer to getCropParams
        // for the avatar-crop-area element.
        setup.GetType().GetMethod("SetResult")!.Invoke(setup, [Activator.CreateInstance(cropParams, -70d, 0d, 1d, 420d, 280d)]);
        var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };

        // Uploading through InputFile opens the cropper, and its image must render before Confirm
        // is pressed.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(image, "me.png", contentType: "image/png"));
        app.WaitForElement("#avatar-crop-area img");
        Button(app, T(ctx, "Confirm")).Click();

        app.WaitForAssertion(() => Assert.NotNull(user.AvatarUrl));
        var url = user.AvatarUrl!;
        // The last segment of the avatar URL is the Guid that keys the stored avatar, whose bytes
        // must equal the uploaded ones.
        Assert.Equal(image, standIn.Store.Avatars[Guid.Parse(url.Split('/')[^1])].Bytes);
        // The layout header picks up the new avatar URL.
        app.WaitForAssertion(() => Assert.Contains($"src=\"{url}\"", app.Find("header").OuterHtml));

        Button(app, T(ctx, "Download")).Click();
        // The third argument of the download interop call carries the file bytes.
        app.WaitForAssertion(() => Assert.Equal(image, ctx.JSInterop.VerifyInvoke("downloadFileFromStream").Arguments[2]));

        Button(app, T(ctx, "RemovePhoto")).Click();
        app.WaitForAssertion(() => Assert.Null(user.AvatarUrl));
        // After removal the header shows no image at all.
        app.WaitForAssertion(() => Assert.DoesNotContain("<img", app.Find("header").OuterHtml));
    }

    [Fact]
    public async Task TheWhatsAppPhotoIsOfferedWhileConnectedAndBecomesTheAvatar()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "whatsapp-photo@x");
        // Without a WhatsApp connection the photo button is disabled; the context is disposed
        // right after this check.
        await using (ctx) Assert.True(Button(app, T(ctx, "UseWhatsAppPhoto")).HasAttribute("disabled"));

        // Marks the user as connected, then opens a fresh render so the page reads the new status.
        standIn.Store.SetWhatsAppStatus(user.Id, "connected");
        (ctx, user, app) = await OpenProfileAsync(standIn, "whatsapp-photo@x");
        await using (ctx)
        {
            Button(app, T(ctx, "UseWhatsAppPhoto")).Click();
            app.WaitForAssertion(() => Assert.NotNull(user.AvatarUrl));
            app.WaitForAssertion(() => Assert.Contains($"src=\"{user.AvatarUrl}\"", app.Find("header").OuterHtml));
        }
    }

    [Fact]
    public async Task MyDataIsDownloadedAsAZip()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "export@x");
        await using var _ = ctx;
        // The contact is added after the page has opened, so the export must read the store when
        // the button is clicked.
        lock (standIn.Store.Sync)
            standIn.Store.Contacts.Add(new(user.Id, new DTOs.ContactDto(Guid.NewGuid(), "5511988887777", "Ana Export", null, null, false, true, false, null, null,
                false, null, null, null, null, null, null, null, null, DateTime.UtcNow, null, null)));

        Button(app, T(ctx, "DownloadMyDataButton")).Click();

        // Waits for the first downloadFileFromStream call; its first argument is the file name and
        // its third the bytes.
        var args = Wait(app, () => ctx.JSInterop.Invocations.Where(i => i.Identifier == "downloadFileFromStream").Select(i => i.Arguments).FirstOrDefault());
        Assert.Matches(@"^smm-data-export-\d{8}\.zip$", (string)args[0]!);
        using var zip = new ZipArchive(new MemoryStream((byte[])args[2]!));
        // The zip holds a profile.json with the user's email and a contacts.json with the contact
        // added above.
        Assert.Contains("export@x", new StreamReader(zip.GetEntry("profile.json")!.Open()).ReadToEnd());
        Assert.Contains("Ana Export", new StreamReader(zip.GetEntry("contacts.json")!.Open()).ReadToEnd());
    }

    [Fact]
    public async Task DeletionIsScheduledWithLogoutThenCancelled()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "delete@x");
        await using (ctx)
        {
            // Scheduling deletion takes three clicks: DeleteAccount, then Continue, then the
            // confirm button.
            Button(app, T(ctx, "DeleteAccount")).Click();
            Button(app, T(ctx, "Continue")).Click();
            Button(app, T(ctx, "ConfirmDeleteAccountButton")).Click();

            app.WaitForAssertion(() => Assert.NotNull(user.ScheduledDeletionAt));
            // Scheduling deletion also logs the user out, which lands on /login.
            app.WaitForAssertion(() => Assert.EndsWith("/login", ctx.Services.GetRequiredService<NavigationManager>().Uri), TimeSpan.FromSeconds(10));
        }

        (ctx, user, app) = await OpenProfileAsync(standIn, "delete@x");
        await using (ctx)
        {
            // Signing in again with the same email reaches the user whose deletion is still
            // scheduled, and CancelDeletion clears it.
            Button(app, T(ctx, "CancelDeletion")).Click();
            app.WaitForAssertion(() => Assert.Null(user.ScheduledDeletionAt));
            Button(app, T(ctx, "DeleteAccount"));
        }
    }

    [Fact]
    public async Task NoticePreferencesAreSavedAndKeptAfterAReload()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "notices@x");
        await using (ctx)
        {
            app.WaitForElement(".notice-preferences fieldset");
            // Checkboxes 0 and 3 are saved as Quota and Payment, and the two selects set the start
            // and end hours.
            app.FindAll(".notice-preferences input[type=checkbox]")[0].Change(true);
            app.FindAll(".notice-preferences input[type=checkbox]")[3].Change(true);
            app.FindAll(".notice-preferences select")[0].Change("22");
            app.FindAll(".notice-preferences select")[1].Change("7");
            Button(app, "Salvar minhas preferências").Click();
            app.WaitForAssertion(() => Assert.Contains("Preferências salvas", app.Find(".notice-preferences").TextContent));
        }
        var stored = standIn.Store.AccountNotices[user.Id];
        // The 22-to-7 window spans midnight and is accepted; Trial and Renewal stay false because
        // they were not checked.
        Assert.True(stored is { Quota: true, Trial: false, Renewal: false, Payment: true, StartHour: 22, EndHour: 7 });

        (ctx, _, app) = await OpenProfileAsync(standIn, "notices@x");
        await using (ctx)
        {
            app.WaitForElement(".notice-preferences fieldset");
            // A fresh render reads the saved preferences back into the form.
            Assert.True(app.FindAll(".notice-preferences input[type=checkbox]")[3].HasAttribute("checked"));
            Assert.Equal("22", app.FindAll(".notice-preferences select")[0].GetAttribute("value"));
        }
    }

    [Fact]
    public async Task NoticePreferencesRefuseAStaleRevisionAndAnEmptyHourWindow()
    {
        var (ctx, user, app) = await OpenProfileAsync(standIn, "stale@x");
        await using var _ = ctx;
        app.WaitForElement(".notice-preferences fieldset");

        // Start hour 18 is refused with the time-zone and hours message, and the stored start hour
        // stays 9.
        app.FindAll(".notice-preferences select")[0].Change("18");
        Button(app, "Salvar minhas preferências").Click();
        app.WaitForAssertion(() => Assert.Contains("Confira o fuso e os horários", app.Find(".notice-preferences").TextContent));
        Assert.Equal(9, standIn.Store.AccountNotices[user.Id].StartHour);

        // Replacing the stored Revision makes the form's copy stale, as if another session had
        // saved in between.
        standIn.Store.AccountNotices[user.Id].Revision = Guid.NewGuid();
        app.FindAll(".notice-preferences select")[0].Change("8");
        Button(app, "Salvar minhas preferências").Click();
        app.WaitForAssertion(() => Assert.Contains("mudaram em outra sessão", app.Find(".notice-preferences").TextContent));
        Assert.Equal(9, standIn.Store.AccountNotices[user.Id].StartHour);
        // After the stale-revision refusal the form is no longer shown.
        Assert.Empty(app.FindAll(".notice-preferences fieldset"));
    }

    [Theory]
    [InlineData("profile", "user", "Meu Perfil")]
    [InlineData("admin/pricing", "super-admin", "Gerenciamento de Preços")]
    public async Task HelpButtonOpensThePageHelp(string page, string role, string title)
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, $"help-{role}@x", role);
        var app = ctx.RenderApp(page);

        // The first floating action button opens the help dialog for the page.
        Wait(app, () => app.FindAll(".mud-fab").FirstOrDefault()).Click();

        app.WaitForAssertion(() => Assert.Contains(title, app.Find(".mud-dialog").TextContent));
    }
}
