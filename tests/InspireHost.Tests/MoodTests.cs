using System;
using System.Linq;
using System.Threading.Tasks;
using InspireApi;
using InspireShared.SimsModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace InspireHost.Tests
{
    // The today feed, the mood check-in and its flow, own bothers and small steps, and the mood tab, used by the seed's
    // Intervention user (case 1002) after the app tour.
    public class MoodTests
    {
        static Store StoreOf(HostSession session) => session.Api.Services.GetRequiredService<Store>();

        // The feed's cards from the day's task cards and the appointments; "Remind me later" and "Done" move a card off
        // the feed (a tip done leaves its completed card), as the server is told; the quick-add drawer's entries. A link in
        // the tip's body, in capitals, is shown between its text.
        [Fact]
        public async Task TodayFeedCardsMoveWhenPutOffOrDone()
        {
            await using HostSession session = await HostSession.StartAsync();
            StoreOf(session).Seed.Sets.Single(s => s.ID == 91).Title =
                "{\"Title\": \"Take the stairs\", \"Body\": \"Climbing stairs is good for your <A HREF=\\\"https://example.org/heart\\\">heart</A> too.\", \"LinkText\": \"Done\"}";

            string[] screens = session.Run(HostSession.AfterTour("tap Remind me later", "tap Done", "tap tab_add.svg"));
            string feed = screens[^4];
            Assert.Contains("=== Today (HomePage) ===", feed);
            Assert.Contains("Climbing stairs is good for your heart too.\n    [16] link: heart\n", feed);
            foreach (string card in new[] { "*You have upcoming appointments*", "*Time to check your Blood pressure*", "*Add your Mammogram result*",
                "*How are you doing today?*", "*Take the stairs*", "*You've committed to take few small steps.*" })
            {
                Assert.Contains(card, feed);
            }
            Assert.DoesNotContain("Time to check your Blood pressure", screens[^3]);
            Assert.Contains("*Time for your Fasting blood lipids tests*", screens[^3]);
            Assert.Contains("[1] row:\n    (mhap_check.svg)\n  Completed: Take the stairs\n", screens[^2]);
            Assert.DoesNotContain("Climbing stairs", screens[^2]);
            Assert.Contains("[2] button \"Enter your mood\"\n[3] button \"Add test results\"\n[4] button \"Add an appointment\"\n[5] button \"Go to calendar\"", screens[^1]);

            Store store = StoreOf(session);
            Assert.True(store.Card("1002", "DailyTaskCard1").RemindMeLater);
            Assert.True(store.Card("1002", "DailyTaskCard4").IsCompleted);
        }

        // A mood card whose completion the server does not keep (it knows the card by another name) is shown once after
        // its mood is entered, and slides off the feed.
        [Fact]
        public async Task MoodCardNotKeptDoneSlidesOffOnce()
        {
            await using HostSession session = await HostSession.StartAsync();
            StoreOf(session).Seed.DailyTaskCards.Single(c => c.CardName == "MoodSlider").CardName = "DailyTaskCard6";

            string[] screens = session.Run(HostSession.AfterTour("slide slider = 8", "tap Save", "tap Not right now", "show"));
            Assert.Contains("(HomePage) ===", screens[^1]);
            Assert.DoesNotContain("How are you doing today?", screens[^1]);
        }

        // A mood under 7 goes through the bothers (focus on one of several, its control), a small step and the commitment;
        // going back to the commitment and on again updates the answers rather than adding them; the step done now asks
        // how it went and goes back to the feed, where the mood card is completed.
        [Fact]
        public async Task MoodFlowSavesEachAnswerOnceAndTheStepsOutcome()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.AfterTour("slide slider = 5", "tap Save", "tap Work", "tap Money", "tap Next", "tap Work", "tap Next",
                "tap I have some control", "tap Next", "tap Feeling stressed", "tap Take a short walk", "tap Next", "back", "tap Next",
                "tap Do this now", "tap Better", "tap Next", "tap Done"));
            Assert.Contains("(BothersPage) ===", screens[^17]);
            Assert.Contains("row:\n    Nothing is bothering me", screens[^17]);
            Assert.Contains("(BothersFocusOnPage) ===", screens[^14]);
            Assert.Contains("You chose: Work\n", screens[^12]);
            Assert.Contains("row:\n      Take a short walk\n", screens[^9]);
            Assert.Contains("(SmallStepCommitPage) ===\n[1] tap: navigation_back.svg\nTake a short walk\nA ten minute walk outside can lift your mood.", screens[^7]);
            Assert.Contains("(SmallStepResultPage) ===", screens[^4]);
            Assert.Contains("(MoodFlowBetterPage) ===\nGood job for doing a small step!", screens[^2]);
            Assert.Contains("[1] row:\n    (mhap_check.svg)\n  Completed: How are you doing today?\n", screens[^1]);

            Store store = StoreOf(session);
            Assert.Contains(store.ObservationsOf("1002"), o => o.Type == "Mood" && o.Value == "5" && o.Date == DateTime.Today);
            Assert.Equal(new[] { "Work,Money", "Work", "I have some control" }, store.Responses.Select(r => string.Join(",", r.Answers)));
            var goal = Assert.Single(store.Goals);
            Assert.Equal(("Take a short walk", "Do this now", "Better", Hl7.Fhir.Model.Goal.GoalLifecycleStatus.Completed),
                (goal.Title, goal.Note, goal.Outcome, goal.Status));
        }

        // From the drawer's mood entry: 7 or more is a success; 5 or 6 may say nothing is bothering them, which is
        // saved and is a success too; under 5 they are not offered it.
        [Fact]
        public async Task MoodValueChoosesTheFlow()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] mood = { "tap tab_add.svg", "tap Enter your mood" };
            string[] screens = session.Run(HostSession.AfterTour(mood.Concat(new[] { "slide slider = 7", "tap Next", "tap Not right now" })
                .Concat(mood).Concat(new[] { "slide slider = 6", "tap Next", "tap Nothing is bothering me", "tap Next", "tap Not right now" })
                .Concat(mood).Concat(new[] { "slide slider = 4", "tap Next" }).ToArray()));
            Assert.Contains("=== Nicely done! (MoodSuccessPage) ===", screens[^13]);
            Assert.Contains("(HomePage) ===", screens[^12]);
            Assert.Contains("=== Nicely done! (MoodSuccessPage) ===", screens[^6]);
            Assert.Contains("(BothersPage) ===", screens[^1]);
            Assert.DoesNotContain("Nothing is bothering me", screens[^1]);

            var answer = Assert.Single(StoreOf(session).Responses);
            Assert.Equal("Nothing is bothering me", Assert.Single(answer.Answers));
        }

        // An own bother is added (and chosen), edited (the same one, updated) and deleted through the popup; Edit and Delete
        // do nothing until a row is chosen.
        [Fact]
        public async Task OwnBothersAreAddedEditedAndDeleted()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.AfterTour("slide slider = 4", "tap Save", "tap Tap to add your own", "type Example = Noisy neighbours",
                "tap Add", "tap Tap to edit your custom bothers", "tap Delete", "tap Noisy neighbours", "tap Edit", "type 2 = Loud neighbours",
                "tap Update", "tap Loud neighbours", "tap Delete", "tap Delete", "tap navigation_back.svg"));
            Assert.Contains("row:\n    *Noisy neighbours*\n", screens[^11]);
            Assert.Contains("(EditCustomMoodPage) ===\n[1] tap: navigation_back.svg\nEdit/Delete Custom Items\n[2] row:\n  Noisy neighbours\n" +
                "[3] button \"Edit\" (disabled)\n[4] button \"Delete\" (disabled)", screens[^9]);
            Assert.Contains("editor \"Example: Insomnia\": Noisy neighbours\n[3] button \"Update custom bother\" (disabled)", screens[^7]);
            Assert.Contains("(EditCustomMoodPage) ===\n[1] tap: navigation_back.svg\nEdit/Delete Custom Items\n[2] row:\n  Loud neighbours\n[3] button", screens[^5]);
            Assert.Contains("--- popup (DeletePopupPage) ---\nDelete this item?", screens[^3]);
            Assert.DoesNotContain("neighbours", screens[^2]);
            Assert.Contains("(BothersPage) ===", screens[^1]);
            Assert.DoesNotContain("neighbours", screens[^1]);
            Assert.Empty(StoreOf(session).Conditions);
        }

        // An own small step to do today is pending on the mood tab; "I did it" asks how it went and goes back to the tab
        // without it (each page logged once, as it is shown, not again as the tab opens); the history shows the month's moods.
        [Fact]
        public async Task MoodTabShowsPendingStepsAndHistory()
        {
            await using HostSession session = await HostSession.StartAsync();

            // The tables hold a small step category twice, so the categories of "I have no control" give it twice.
            StoreOf(session).Seed.Sets.Add(new Sets { ID = 52, SetName = "SmallStepCategory", Title = "Feeling down", SortOrder = 2 });
            string earlier = DateTime.Today.AddMonths(-3).ToString("MMMM yyyy");
            string[] screens = session.Run(HostSession.AfterTour("slide slider = 4", "tap Save", "tap Family", "tap Next", "tap I have no control", "tap Next",
                "tap My own small steps", "tap Tap to add your own", "type Example = Go to the park", "tap Add", "tap Next", "tap Do this today", "tap Mood",
                "tap I did it", "tap Same", "tap Next", "tap Done", "tap Past results", "pick 2 = " + earlier));
            Assert.Contains("(BothersControlPage) ===", screens[^16]);
            Assert.DoesNotContain("Call a friend", screens[^13]);
            Assert.Contains("(HomePage) ===", screens[^8]);
            Assert.Contains("chart: ", screens[^7]);
            Assert.Contains("*Go to the park*\n    [4] button \"I did it\"", screens[^7]);
            Assert.Contains("(MoodFlowWorseSamePage) ===", screens[^4]);
            Assert.Contains("(MoodPage) ===", screens[^3]);
            Assert.DoesNotContain("Go to the park", screens[^3]);
            Assert.Contains($"row:\n  4\n  {DateTime.Today:MMMM d, yyyy}\n", screens[^2]);
            Assert.Contains("No mood history for " + earlier, screens[^1]);

            Store store = StoreOf(session);
            Assert.Contains(store.Conditions, c => c.Type == "SmallStep" && c.Text == "Go to the park");
            var goal = Assert.Single(store.Goals);
            Assert.Equal(("Go to the park", "Do this today", "Same", Hl7.Fhir.Model.Goal.GoalLifecycleStatus.Completed),
                (goal.Title, goal.Note, goal.Outcome, goal.Status));
            Assert.Single(store.Usage, u => u.Path.EndsWith("/MoodFlowWorseSamePage"));
        }
    }
}
