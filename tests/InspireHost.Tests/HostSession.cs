using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using InspirePhone.Droid;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InspireHost.Tests
{
    // A fresh install of the app beside the API and sign-in stand-in (started here, empty of what an earlier test sent);
    // Run starts the app as Android does and types the actions, answering each screen shown (the first before any action).
    public sealed class HostSession : IAsyncDisposable
    {
        public WebApplication Api { get; private set; }

        public static async Task<HostSession> StartAsync()
        {
            foreach (string file in new[] { "PropertyStore.forms", "Preferences.json", "AppCenter.state", "Inspire.db3" })
            {
                File.Delete(Path.Combine(AppContext.BaseDirectory, file));
            }
            var session = new HostSession { Api = InspireApi.Server.Build("--port", "0") };
            await session.Api.StartAsync();
            Environment.SetEnvironmentVariable("INSPIRE_API_BASE", session.Api.Urls.First() + "/");
            Environment.SetEnvironmentVariable("INSPIRE_SIGNIN_BASE", session.Api.Urls.First());
            Environment.SetEnvironmentVariable("INSPIRE_RESOURCES_BASE", session.Api.Urls.First());
            return session;
        }

        // The actions that sign a seed user in on the sign-in page.
        public static string[] SignIn(string userName)
        {
            return new[] { "type User name = " + userName, "tap Sign in" };
        }

        // The actions that sign the Intervention user in the first time and take the app tour to the today feed, then those given.
        public static string[] AfterTour(params string[] actions)
        {
            return SignIn("intervention").Concat(Enumerable.Repeat("tap Next", 6)).Append("tap Get started!").Concat(actions).ToArray();
        }

        public string[] Run(params string[] actions)
        {
            var output = new StringWriter();
            var input = new StringReader(string.Join("\n", actions) + "\n");
            var main = new Thread(() => new Host(input, output, true).Run(Activity.FindMainLauncher(typeof(MainActivity).Assembly)));
            main.Start();
            Assert.True(main.Join(TimeSpan.FromMinutes(2)), "the app did not finish the actions");
            return output.ToString().Replace("\r", "").Split("\n> ");
        }

        public ValueTask DisposeAsync()
        {
            return Api.DisposeAsync();
        }
    }
}
