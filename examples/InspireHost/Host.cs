using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace InspireHost
{
    // Plays Android's part for the phone app: as the system it starts the launcher activity (its OnCreate loads the
    // app) on the app's main thread; as the device it shows the screen as text once the app is idle, and takes the
    // person's actions, one a line, from its input.
    public sealed class Host
    {
        public const string Help = @"Actions (name a thing by its [number] or by its text):
  tap THING               tap a button, row, link or anything numbered (THING alone taps it too)
  type THING = TEXT       type into an entry, an editor or a web page's field
  pick THING = CHOICE     choose in a picker (by text or number), a date (yyyy-MM-dd) or a time (HH:mm)
  slide THING = VALUE     move a slider
  toggle THING            turn a switch on or off
  swipe THING [back]      the next (or previous) item of a carousel, month of a calendar
  back                    the device's back button (it closes an alert)
  show                    show the screen again
  help, quit";

        readonly TextReader input;
        readonly TextWriter output;
        readonly bool echo;
        readonly MainLooper looper;
        readonly Renderer renderer = new Renderer();
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        Activity activity;
        Screen screen;
        int opened = Device.OpenedUris.Count; // what an earlier start in this process opened is not shown again

        public Host(TextReader input, TextWriter output, bool echo)
        {
            this.input = input;
            this.output = output;
            this.echo = echo;
            looper = new MainLooper(output);
        }

        public void Run(Type launcherActivity)
        {
            SynchronizationContext.SetSynchronizationContext(looper);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => { lock (alerts) alerts.Add(alert); });
            output.WriteLine("Starting " + launcherActivity.FullName + " (type help for the actions)");
            Do(() =>
            {
                activity = (Activity)Activator.CreateInstance(launcherActivity);
                activity.PerformCreate(null);
                activity.PerformStart();
            });
            Show();
            string line;
            while (activity?.IsFinishing == false && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (echo)
                {
                    output.WriteLine("> " + line);
                }
                if (line == "quit")
                {
                    break;
                }
                if (Act(line) && !activity.IsFinishing)
                {
                    Show();
                }
            }
            if (activity?.IsFinishing == true)
            {
                output.WriteLine("(the app has closed)");
            }
        }

        AlertArguments Alert
        {
            get
            {
                lock (alerts)
                {
                    return alerts.LastOrDefault(a => !a.Result.Task.IsCompleted);
                }
            }
        }

        bool Do(Action action) => looper.Run(action, () => Alert != null);

        // Draws the screen, letting the app answer what drawing it did (pages loaded, charts made, cells bound to a
        // state that starts an animation) until it settles.
        void Show()
        {
            for (int pass = 0; pass < 5; pass++)
            {
                Screen drawn = null;
                bool worked = Do(() => drawn = renderer.Render(Alert));
                screen = drawn ?? screen;
                if (drawn == null || !drawn.Changed && !worked)
                {
                    break;
                }
            }
            lock (Device.OpenedUris)
            {
                foreach (Uri uri in Device.OpenedUris.Skip(opened))
                {
                    output.WriteLine("(opened " + uri + ")");
                }
                opened = Device.OpenedUris.Count;
            }
            foreach (string line in screen?.Lines ?? new List<string>())
            {
                output.WriteLine(line);
            }
        }

        // True when the screen is to be shown again.
        bool Act(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length == 0 ? "show" : words[0].ToLowerInvariant();
            string rest = words.Length > 1 ? words[1].Trim() : "";
            if (int.TryParse(verb, out _))
            {
                (verb, rest) = ("tap", line);
            }
            Screen.Target target;
            switch (verb)
            {
                case "show":
                    return true;
                case "back":
                    Do(() =>
                    {
                        if (Alert != null)
                        {
                            Alert.SetResult(false);
                        }
                        else
                        {
                            activity.OnBackPressed();
                        }
                    });
                    return true;
                case "tap":
                    target = Find(rest, t => t.Tap != null);
                    if (target != null)
                    {
                        Do(target.Tap);
                    }
                    return target != null;
                case "type":
                case "pick":
                case "slide":
                case "toggle":
                    int equals = rest.IndexOf('=');
                    string[] parts = equals >= 0 ? new[] { rest.Substring(0, equals), rest.Substring(equals + 1) } : rest.Split(new[] { ' ' }, 2);
                    target = Find(parts[0].Trim(), t => t.Set != null);
                    if (target != null)
                    {
                        string value = verb == "toggle" ? null : parts.Length > 1 ? parts[1].Trim() : "";
                        Do(() =>
                        {
                            try
                            {
                                target.Set(value);
                            }
                            catch (FormatException e)
                            {
                                output.WriteLine(e.Message);
                            }
                        });
                    }
                    return target != null;
                case "swipe":
                    bool back = rest.EndsWith(" back") || rest == "back";
                    target = Find(back ? rest.Substring(0, rest.Length - 4).Trim() : rest, t => t.Swipe != null);
                    if (target != null)
                    {
                        Do(() => target.Swipe(!back));
                    }
                    return target != null;
                case "help":
                    output.WriteLine(Help);
                    return false;
                default:
                    target = Find(line, t => t.Tap != null, false);
                    if (target == null)
                    {
                        output.WriteLine("Unknown action: " + line + " (type help for the actions)");
                        return false;
                    }
                    Do(target.Tap);
                    return true;
            }
        }

        // The thing named by its number, else the first whose text is the name, else begins with it, else holds it;
        // with no name, the only one there is.
        Screen.Target Find(string name, Func<Screen.Target, bool> usable, bool tell = true)
        {
            List<Screen.Target> targets = (screen?.Targets ?? new List<Screen.Target>()).Where(usable).ToList();
            Screen.Target found = int.TryParse(name, out int number) ? targets.FirstOrDefault(t => t.Number == number)
                : name.Length == 0 ? (targets.Count == 1 ? targets[0] : null)
                : targets.FirstOrDefault(t => string.Equals(t.Text?.Trim(), name, StringComparison.OrdinalIgnoreCase))
                    ?? targets.FirstOrDefault(t => t.Text?.Trim().StartsWith(name, StringComparison.OrdinalIgnoreCase) == true)
                    ?? targets.FirstOrDefault(t => t.Text?.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
            if (found == null && tell)
            {
                bool other = screen?.Targets.Any(t => t.Number.ToString() == name) == true;
                output.WriteLine(other ? $"[{name}] can't be used that way (type help for the actions)" : $"Nothing on the screen to use as '{name}'");
            }
            return found;
        }
    }
}
