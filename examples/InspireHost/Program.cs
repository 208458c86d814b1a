// The host program for the phone app: it plays Android's part (the system, the device and the renderers), starting
// the launcher activity of the app's Android head (InspirePhone.Droid), then showing each screen as text and
// taking the person's actions from standard input, one a line (Host.Help lists them; a file of them scripts a run).
using System;
using System.Reflection;
using Android.App;

namespace InspireHost
{
    static class Program
    {
        static void Main()
        {
            new Host(Console.In, Console.Out, Console.IsInputRedirected).Run(Activity.FindMainLauncher(Assembly.Load("InspirePhone.Droid")));
        }
    }
}
