using System;
using System.Linq;
using System.Threading.Tasks;
using InspireApi;
using InspirePhone.Interfaces;
using InspirePhone.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xunit;

namespace InspireHost.Tests
{
    // Part 1 of the phone app's jobs, used from the host as a person would: signing in and the route by study arm,
    // logging out, the app tour, the study surveys, the control arm's screen, the error page and what the app reports.
    public class StudyTests
    {
        // Each screen named by its number (0 before any action) shows its text.
        static void Shows(string[] screens, params (int Screen, string Text)[] expected)
        {
            foreach ((int screen, string text) in expected)
            {
                Assert.Contains(text, screens[screen]);
            }
        }

        // Signing in tells the API who signed in (patient, login date, this device once) and copies the reference
        // tables into the app's database (the contacts shown come from set "Contacts"); started again, the app is
        // still signed in and the device is already known by its install id.
        [Fact]
        public async Task SignInSendsWhoSignedInAndCopiesTheTables()
        {
            await using HostSession session = await HostSession.StartAsync();
            Store store = session.Api.Services.GetRequiredService<Store>();

            string[] screens = session.Run(HostSession.SignIn("notrandomized"));
            Shows(screens, (2, "(SurveyMessagePage) ==="), (2, "You have not been placed in a study group yet."),
                (2, "1-800-555-0142"));
            Assert.Contains(store.Patients, p => p.CaseId == "1004");
            Assert.Equal(DateTime.Today, store.User("1004").Cognito?.LastLoginDate?.Date);

            screens = session.Run();
            Assert.Contains("You have not been placed in a study group yet.", screens[0]);
            Assert.Single(store.Devices, d => d.CaseId == 1004 && !string.IsNullOrEmpty(d.InstallId));

            // Newer tables whose Sets fail to download leave the tables copied before in place.
            store.Seed.TableUpdates.ForEach(t => t.LastUpdated = DateTime.Now);
            store.Seed.Sets = null;
            screens = session.Run("show");
            Assert.Contains("1-800-555-0142", screens[^1]);
        }

        // Each study arm has its own first page, and each of them signs out to the sign-in page: an unknown status
        // to the error page, an expired baseline survey or a survey due to their message; a survey begun and left
        // is reminded of before signing out; an unknown user is sent back to sign in. Started again, the app asks
        // for a sign-in.
        [Fact]
        public async Task SignInRoutesEachArmAndEachPageSignsOut()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.SignIn("withdrawn")
                .Append("tap Sign Out").Concat(HostSession.SignIn("expired"))
                .Append("tap Sign Out").Concat(HostSession.SignIn("survey"))
                .Concat(new[] { "tap Take the survey", "tap Sign Out", "tap OK" })
                .Concat(HostSession.SignIn("nobody")).ToArray());
            Shows(screens, (2, "=== Go Back (ErrorPage) ==="), (2, "Oops! Looks like there is a problem."),
                (3, "(CognitoPage) ==="), (5, "The time to complete the study survey has passed."),
                (6, "(CognitoPage) ==="), (8, "It is time for your INSPIRE study survey."), (9, "(SurveyPage) ==="),
                (10, "At this time, your survey is not yet complete."), (11, "(CognitoPage) ==="),
                (13, "(CognitoPage) ==="));

            screens = session.Run();
            Assert.Contains("(CognitoPage) ===", screens[0]);
        }

        // The tour shows its seven slides, the last with "Get started!", which opens the today feed; its More menu
        // signs out.
        [Fact]
        public async Task TourShowsSevenSlidesThenTheTodayFeed()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.AfterTour("tap More", "tap Sign Out"));
            Shows(screens, (2, "carousel: 1 of 7"), (3, "3 Focus Areas"), (8, "carousel: 7 of 7"),
                (8, "Make INSPIRE your own!"), (9, "(HomePage) ==="), (11, "(CognitoPage) ==="));
        }

        // A study survey due: the REDCap survey opens from its message; once sent, the app finds it completed and
        // shows the thank-you message, and tells the API the survey is complete (the baseline's or a later period's).
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public async Task SurveyDueIsTakenThenThanked(int period)
        {
            await using HostSession session = await HostSession.StartAsync();
            Store store = session.Api.Services.GetRequiredService<Store>();
            store.User("1003").Survey.PatientProtocol.CurrentPeriod = period;

            string[] screens = session.Run(HostSession.SignIn("survey")
                .Concat(new[] { "tap Take the survey", "tap Submit survey" }).ToArray());
            Shows(screens, (2, "It is time for your INSPIRE study survey."), (3, "redcap/survey?caseId=1003"),
                (4, "Thank you for completing the survey!"));
            Assert.NotNull(store.User("1003").Survey.PatientProtocol9819.CompletedDate);
        }

        // The control arm sees the study's resources page; its mail link opens the team's contacts, and it signs out.
        [Fact]
        public async Task ControlScreenShowsResourcesAndMailsTheTeam()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.SignIn("control")
                .Concat(new[] { "tap Email the INSPIRE team", "back", "tap Sign Out" }).ToArray());
            Shows(screens, (2, "=== Welcome to INSPIRE! (ControlScreenPage) ==="), (2, "INSPIRE resources"),
                (3, "(ContactsPage) ==="), (3, "inspire@inspire.example"), (4, "(ControlScreenPage) ==="),
                (5, "(CognitoPage) ==="));
        }

        // An error while a page loads (here the REDCap periods missing) is logged to the API and shows the error
        // page's general message; every page shown is reported to the API.
        [Fact]
        public async Task ErrorIsLoggedAndShownAndEachPageReported()
        {
            await using HostSession session = await HostSession.StartAsync();
            Store store = session.Api.Services.GetRequiredService<Store>();
            store.Seed.Lookups["Redcap9819Period"].Clear();

            string[] screens = session.Run(HostSession.SignIn("survey").Append("tap Take the survey").ToArray());
            Assert.Contains("Oops! Looks like there is a problem.", screens[3]);
            Assert.Single(store.Errors, e => e.UserName == "1003" && e.Message == "Sequence contains no elements");
            Assert.Equal(new[] { "/NavigationPage/SurveyMessagePage", "/NavigationPage/SurveyMessagePage/SurveyPage",
                "/NavigationPage/SurveyMessagePage/SurveyPage/ErrorPage" },
                store.Usage.Where(u => u.CaseId == "1003").Select(u => u.Path).TakeLast(3));

            // The page's sign-in error (no page of the app raises one yet) shows the contacts of set "Contacts".
            var navigation = (NavigationPage)Application.Current.MainPage;
            Exception refused = Record.Exception(new Action(() => throw new Exception("Sign-in refused")));
            await ((IErrorHandler)navigation.CurrentPage.BindingContext).HandleError(refused, ErrorType.LoginError, null);
            var loginError = (ErrorViewModel)navigation.CurrentPage.BindingContext;
            for (int wait = 0; wait < 50 && loginError.ContactEmail == null; wait++)
            {
                await Task.Delay(100);
            }
            Assert.True(loginError.ShowLoginMsg && !loginError.ShowGenericMsg);
            Assert.Equal("1-800-555-0142 inspire@inspire.example", loginError.ContactPhone + " " + loginError.ContactEmail);
            Assert.Equal(2, store.Errors.Count);
        }
    }
}
