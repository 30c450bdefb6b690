/*
 * Checks the app's localized text against the Strings resources. One test scans the project's
 * source for every key it looks up and requires each key in both the neutral and the en-US
 * resource sets. The other test renders the login page under pt-BR and under en-US and looks for
 * that culture's text. The second test changes process-wide culture defaults and puts them back
 * when it is done.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Tests;

public class LocalizationTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Reads the compiled Strings resources directly, so lookups do not go through the app's
    /// localizer.
    /// </summary>
    private static readonly ResourceManager Resources =
        new("SendMessageManagerFrontend.Resources.Strings", typeof(Strings).Assembly);

    [Fact]
    public void EveryKeyUsedInTheCodeHasAnEntryInBothLanguages()
    {
        var src = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(src.FullName, "src", "SendMessageManagerFrontend.csproj"))) src = src.Parent!;
        var built = File.ReadAllText(Path.Combine(src.FullName, "src", "SendMessageManagerFrontend.csproj"));
        var keys = Directory.EnumerateFiles(Path.Combine(src.FullName, "src"), "*.*", SearchOption.AllDirectories)
            .Where(f => (f.EndsWith(".cs") || f.EndsWith(".razor")) && !f.Contains("/obj/") && !f.Contains("/bin/") && !f.Contains("/Refit/"))
            // Files left out of the build (Compile Remove / Content Remove) are not shown to anyone.
            .Where(f => !built.Contains(Path.GetFileName(f)))
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"\b(?:(?:L|_localizer)\[\s*""(\w+)""\s*[\],]|Localized\(\s*""(\w+)""\s*\))")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value))
            // ScheduleDialog looks its weekday names up by the DayOfWeek name.
            .Concat(((DayOfWeek[])typeof(ScheduleDialog).GetField("WeekDays", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!).Select(d => d.ToString()))
            .Distinct().ToList();
        // tryParents is false, so a key counts only if that exact resource set holds it, and en-US
        // cannot borrow an entry from the neutral set.
        var neutral = Resources.GetResourceSet(CultureInfo.InvariantCulture, true, false)!;
        var english = Resources.GetResourceSet(new CultureInfo("en-US"), true, false)!;

        // Guards against the regex matching nothing, which would let the next check pass with
        // nothing checked.
        Assert.NotEmpty(keys);
        Assert.Empty(keys.Where(k => neutral.GetString(k) is null || english.GetString(k) is null));
    }

    [Theory]
    [InlineData("pt-BR")]
    [InlineData("en-US")]
    public async Task TheLoginPageShowsTheTextOfEachLanguage(string culture)
    {
        var previous = CultureInfo.DefaultThreadCurrentUICulture;
        // Setting the default thread culture as well reaches rendering work that runs on other
        // threads.
        CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(culture);
        try
        {
            await using var ctx = new AppTestContext(standIn);
            var app = ctx.RenderApp("login");
            var own = Resources.GetString("LoginToContinue", new CultureInfo(culture))!;
            var other = Resources.GetString("LoginToContinue", new CultureInfo(culture == "en-US" ? "pt-BR" : "en-US"))!;

            // The two cultures must differ in this text, or finding it would prove nothing about
            // which language was shown.
            Assert.NotEqual(own, other);
            app.WaitForAssertion(() => Assert.Contains(own, app.Markup));
        }
        finally
        {
            // The defaults are static, so they are restored for later tests; a null previous
            // default becomes the invariant culture.
            CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = previous ?? CultureInfo.InvariantCulture;
        }
    }
}
