using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using InspirePhone.Droid;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace InspireHost.Tests
{
    public class HostTests
    {
        // The host starts the app as Android does (MainActivity.OnCreate loads App, whose first page, LoggedInPage,
        // opens the sign-in page); a person signs in on the sign-in stand-in, started here with the API stand-in, and
        // the app goes on to the tour, as for an Intervention user the first time.
        [Fact]
        public async Task StartsTheAppAndSignsInOnTheSignInPage()
        {
            await using WebApplication api = InspireApi.Server.Build("--port", "0");
            await api.StartAsync();
            Environment.SetEnvironmentVariable("INSPIRE_API_BASE", api.Urls.First() + "/");
            Environment.SetEnvironmentVariable("INSPIRE_SIGNIN_BASE", api.Urls.First());
            File.Delete(Path.Combine(AppContext.BaseDirectory, "PropertyStore.forms"));

            var output = new StringWriter();
            var input = new StringReader("type User name = intervention\ntap Sign in\n");
            var main = new Thread(() => new Host(input, output, true).Run(Activity.FindMainLauncher(typeof(MainActivity).Assembly)));
            main.Start();
            Assert.True(main.Join(TimeSpan.FromMinutes(2)));

            string[] screens = output.ToString().Split("\n> ");
            Assert.Contains("=== Login (CognitoPage) ===", screens[0]);
            Assert.Contains("[1] field \"User name\": \n", screens[0].Replace("\r", ""));
            Assert.Contains("[2] button \"Sign in\"", screens[0]);
            Assert.Contains("[1] field \"User name\": intervention", screens[1]);
            Assert.Contains("=== App tour (OnboardingPage) ===", screens[2]);
        }
    }
}
