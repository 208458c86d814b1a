using System.Threading.Tasks;
using Xunit;

namespace InspireHost.Tests
{
    public class HostTests
    {
        // The host starts the app as Android does (MainActivity.OnCreate loads App, whose first page, LoggedInPage,
        // opens the sign-in page); a person signs in on the sign-in stand-in and the app goes on to the tour, as for an
        // Intervention user the first time; started again, the app is signed in and goes on to the today feed.
        [Fact]
        public async Task StartsTheAppAndSignsInOnTheSignInPage()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.SignIn("intervention"));
            Assert.Contains("=== Login (CognitoPage) ===", screens[0]);
            Assert.Contains("[1] field \"User name\": \n", screens[0]);
            Assert.Contains("[2] button \"Sign in\"", screens[0]);
            Assert.Contains("[1] field \"User name\": intervention", screens[1]);
            Assert.Contains("=== App tour (OnboardingPage) ===", screens[2]);

            screens = session.Run();
            Assert.Contains("(HomePage) ===", screens[0]);
        }
    }
}
