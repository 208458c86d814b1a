// Stand-in for Microsoft.AppCenter and Microsoft.AppCenter.Analytics, an analytics service: nothing is sent anywhere.
// Once started, the SDK is enabled unless the app turns it off, and the install id is made on first use and kept,
// with the enabled state, in a file beside the program, as the SDK keeps them in the app's data on a device.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static bool configured;

        static string StateFile => Path.Combine(AppContext.BaseDirectory, "AppCenter.state");

        // The install id on its first line, "disabled" on the second when the app turned the SDK off.
        static string[] State
        {
            get
            {
                if (!File.Exists(StateFile))
                {
                    File.WriteAllLines(StateFile, new[] { Guid.NewGuid().ToString(), "" });
                }
                return File.ReadAllLines(StateFile);
            }
        }

        public static void Start(string appSecret, params Type[] services)
        {
            configured = true;
        }

        public static Task<bool> IsEnabledAsync()
        {
            return Task.FromResult(configured && State[1] != "disabled");
        }

        // Before Start the SDK is not configured and keeps its state.
        public static Task SetEnabledAsync(bool enabled)
        {
            if (configured)
            {
                File.WriteAllLines(StateFile, new[] { State[0], enabled ? "" : "disabled" });
            }
            return Task.CompletedTask;
        }

        public static Task<Guid?> GetInstallIdAsync()
        {
            return Task.FromResult(configured ? Guid.Parse(State[0]) : (Guid?)null);
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    // The analytics service handed to AppCenter.Start; the app tracks nothing through it.
    public static class Analytics
    {
    }
}
