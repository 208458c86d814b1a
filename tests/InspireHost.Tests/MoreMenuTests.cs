using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using InspireShared.SimsModels;
using Newtonsoft.Json;
using Xunit;

namespace InspireHost.Tests
{
    // The More menu's pages, used by an Intervention user after the tour.
    public class MoreMenuTests
    {
        // Signs in, goes through the tour and taps More, then does the actions; the screens from the More menu on
        // (the menu first, then the one after each action).
        static string[] FromMoreMenu(HostSession session, params string[] actions)
        {
            return session.Run(HostSession.AfterTour(new[] { "tap More" }.Concat(actions).ToArray())).Skip(10).ToArray();
        }

        // The attribute the API stand-in keeps for the user (case 1002), as the app reads it.
        static async Task<UserAttributeValues> Attribute(HostSession session, int attributeId)
        {
            using var client = new HttpClient();
            string json = await client.GetStringAsync($"{session.Api.Urls.First()}/user/GetAttributeById?caseid=1002&attributeid={attributeId}");
            return JsonConvert.DeserializeObject<UserAttributeValues>(json);
        }

        // What a screen shows of one kind, in order: the matches of the pattern's first group.
        static string Shown(string screen, string pattern)
        {
            return string.Join(" | ", Regex.Matches(screen, pattern).Select(m => m.Groups[1].Value));
        }

        // Each row of the menu opens its own page, and the back button comes back to the menu.
        [Fact]
        public async Task TheMoreMenuOpensEachOfItsPages()
        {
            await using HostSession session = await HostSession.StartAsync();
            var pages = new[]
            {
                ("Calendar", "CalendarPage"), ("Inspire team contacts", "ContactsPage"), ("Tips", "TipsPage"),
                ("Notification settings", "NotificationSettingsPage"), ("App tour", "OnboardingPage"),
                ("About", "AboutPage"), ("My Private Notes", "PrivateNotesPage")
            };

            string[] screens = FromMoreMenu(session, pages.SelectMany(p => new[] { "tap " + p.Item1, "back" }).ToArray());
            for (int i = 0; i < pages.Length; i++)
            {
                Assert.Contains($"({pages[i].Item2}) ===", screens[2 * i + 1]);
                Assert.Contains("(MoreMenuItemsPage) ===", screens[2 * i + 2]);
            }
        }

        // The tips of set ChallengeTip, filtered by the categories of TipFilters (their parents in SetsParentChild).
        [Fact]
        public async Task TipsAreFilteredByCategory()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = FromMoreMenu(session, "tap Tips", "pick Select to filter = Heart", "pick Select to filter = Mood");
            Assert.Contains("picker \"Select to filter\": All (choices: All | Heart | Mood)", screens[1]);
            Assert.Equal("Take the stairs | Eat more vegetables | Keep a regular bedtime", Shown(screens[1], @"\*(.+)\*"));
            Assert.Equal("Take the stairs | Eat more vegetables", Shown(screens[2], @"\*(.+)\*"));
            Assert.Equal("Keep a regular bedtime", Shown(screens[3], @"\*(.+)\*"));
        }

        // The switches are kept after leaving the page and after the app starts again; the appointment and healthy
        // living attributes are posted once (on the first visit) and then put in place.
        [Fact]
        public async Task NotificationSwitchesAreKeptAfterLeavingAndComingBack()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = FromMoreMenu(session, "tap Notification settings", "toggle 2", "toggle 3", "back", "tap Notification settings");
            Assert.Equal("on | on | on", Shown(screens[1], "switch: (on|off)"));
            Assert.Equal("off | off | on", Shown(screens[5], "switch: (on|off)"));
            UserAttributeValues appointments = await Attribute(session, 2);
            Assert.Equal("False", appointments.Value);

            screens = session.Run("tap More", "tap Notification settings", "toggle 3", "toggle 4");
            Assert.Equal("off | off | on", Shown(screens[2], "switch: (on|off)"));
            UserAttributeValues appointmentsAgain = await Attribute(session, 2);
            Assert.Equal("True", appointmentsAgain.Value);
            Assert.Equal(appointments.UserAttributeValueId, appointmentsAgain.UserAttributeValueId);
            Assert.Equal("False", (await Attribute(session, 3)).Value);
        }

        // A note (attribute 5) is saved and shown again when the page opens, and again after it is changed.
        [Fact]
        public async Task PrivateNoteIsSavedAndShownAgain()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = FromMoreMenu(session, "tap My Private Notes", "type 1 = Fast for 12 hours", "tap Save",
                "tap My Private Notes", "type 1 = Bring the glucose diary", "tap Save", "tap My Private Notes");
            Assert.Contains("[1] editor \"Example: fast for 12 hours before appointment\": \n", screens[1]);
            Assert.Contains("[2] button \"Save\" (disabled)", screens[1]);
            Assert.Contains("(MoreMenuItemsPage) ===", screens[3]);
            Assert.Matches(@"\[1\] editor[^\n]*: Fast for 12 hours\n", screens[4]);
            Assert.Matches(@"\[1\] editor[^\n]*: Bring the glucose diary\n", screens[7]);
        }

        // The Contacts entries open their web, phone and mail addresses; so does the Contact us page of a user
        // not yet in a study group, after signing out and in again.
        [Fact]
        public async Task ContactsOpenTheirAddresses()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = FromMoreMenu(session, "tap Inspire team contacts", "tap Inspire Facebook group", "tap Inspire Instagram group",
                "tap 1-800", "tap inspire@", "back", "tap Sign Out", "type User name = notrandomized", "tap Sign in",
                "tap Contact us", "tap Inspire Twitter group", "tap inspire@");
            Assert.Contains("Inspire Study, 100 Main Street, Springfield", screens[1]);
            Assert.Equal("https://facebook.example/inspirestudy | https://instagram.example/inspirestudy | tel:18005550142 | "
                + "mailto:inspire@inspire.example", Shown(string.Join("", screens.Skip(1).Take(5)), @"\(opened (.+)\)"));
            Assert.Contains("=== Contact Us (ContactUsGeneralPage) ===", screens[10]);
            Assert.Equal("https://twitter.example/inspirestudy | mailto:inspire@inspire.example", Shown(string.Join("", screens.Skip(10)), @"\(opened (.+)\)"));
        }

        // The version of the app, and the privacy and terms links built from set ProductionUrl.
        [Fact]
        public async Task AboutShowsTheVersionAndOpensThePolicies()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = FromMoreMenu(session, "tap About", "tap Privacy policy", "tap Terms of use");
            Assert.Matches(new Regex(@"\nInspire\nVersion \d+\.\d+\.\d+\n"), screens[1]);
            Assert.Contains("(opened https://inspire.example/documents/PrivacyPolicy.pdf)", screens[2]);
            Assert.Contains("(opened https://inspire.example/documents/TermsOfUse.pdf)", screens[3]);
        }
    }
}
