/*
 * Seeds the shared store with one signed-in user's contacts, contact groups, schedules, messages
 * and a paid subscription, plus one contact owned by someone else, then renders the home page and
 * checks the figure on each card. The seeding runs under store.Sync before the app is rendered.
 * The assertions are retried for up to ten seconds because the cards fill in only after the page
 * has loaded its data.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Backend;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Tests;

public class HomeTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>A DTO with the given members set and every other left at its default.</summary>
    private static T Dto<T>(object members) =>
        JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(members), JsonSerializerOptions.Web)!;

    /// <summary>
    /// Every seeded message is outbound and 1024 bytes, so only the status and the send time differ
    /// between them.
    /// </summary>
    private static StoredMessage Message(Guid userId, MessageStatus status, DateTime sentAt) =>
        new(userId, Dto<MessageDto>(new { id = Guid.NewGuid(), status, direction = MessageDirection.Outbound, sentAt, messageSizeBytes = 1024 }));

    [Fact]
    public async Task HomeShowsTheFiguresComputedFromTheStoredData()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "home-figures@x");
        var store = standIn.Store;
        var now = DateTime.UtcNow;
        lock (store.Sync)
        {
            // Three contacts for this user; the other user's contact added below is left out, so
            // the card reads 3.
            for (var i = 0; i < 3; i++) store.Contacts.Add(new(user.Id, Dto<ContactDto>(new { id = Guid.NewGuid() })));
            store.ContactGroups.Add(new(user.Id, Dto<ContactGroupDto>(new { id = Guid.NewGuid() })));
            // One active and one inactive schedule go in, and the card expects 1, so only active
            // schedules are counted.
            store.Schedules.Add(new(user.Id, Dto<ScheduleDto>(new { id = Guid.NewGuid(), isActive = true })));
            store.Schedules.Add(new(user.Id, Dto<ScheduleDto>(new { id = Guid.NewGuid(), isActive = false })));
            // The three messages sent now are Read, Sent and Failed, which give the 2/1 of the
            // Hoje card: Read and Sent make the 2 and Failed the 1. The Sent message from 10 days
            // ago falls outside the 7-day card but inside the longer window, which therefore reads
            // 3/1.
            store.Messages.Add(Message(user.Id, MessageStatus.Read, now));
            store.Messages.Add(Message(user.Id, MessageStatus.Sent, now));
            store.Messages.Add(Message(user.Id, MessageStatus.Failed, now));
            store.Messages.Add(Message(user.Id, MessageStatus.Sent, now.AddDays(-10)));
            // The quota plan and its expiry come from a paid subscription only.
            store.Subscriptions.Add(new() { UserId = user.Id, Plan = "Pro", Status = "Active", PeriodEndAt = now.AddDays(20) });
            // Another user's data counts for that user only.
            store.Contacts.Add(new(Guid.NewGuid(), Dto<ContactDto>(new { id = Guid.NewGuid() })));
        }

        var app = ctx.RenderApp("");
        var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
        // The text of each card, without white space, such as "2/1Hoje0.00MB".
        IEnumerable<string> Cards() => app.FindAll(".mud-paper").Select(p => Regex.Replace(p.TextContent, @"\s", ""));

        app.WaitForAssertion(() =>
        {
            var cards = Cards().ToList();
            // 0Grupos expects zero because nothing seeded here fills that card.
            foreach (var card in new[] { "3" + L["Contacts"], "1Agrupamentos", "1Agendamentos", "0Grupos", "2/1Hoje", "2/17dias", "3/131dias" })
                Assert.Contains(cards, c => c.StartsWith(card));
            Assert.Contains(cards, c => c.Contains(L["Failed"] + ":1") && c.Contains(L["Sent"] + ":2"));
            Assert.Contains(cards, c => c.EndsWith("/500MBPro"));
            // PeriodEndAt lies 20 days ahead, so the card shows 20 remaining days.
            Assert.Contains(cards, c => c.StartsWith("20Diasrestantes"));
        }, TimeSpan.FromSeconds(10));
    }
}
