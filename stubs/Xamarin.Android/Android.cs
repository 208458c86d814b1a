// Stand-in for Android (Mono.Android, with Android.Support.V4.Content) as InspirePhone.Droid uses it: the activity and the
// attributes that make the manifest, Bundle, Context with its Resources (found by name in the app's Resource class,
// drawables read from Resources/drawable beside the program), the window, views and Linkify. The host program plays
// the system: it creates the launcher activity and calls PerformCreate, PerformStart and OnBackPressed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.OS
{
    // The state an activity saves and is given back when created again.
    public sealed class Bundle : Dictionary<string, object>
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Updates the ids of library resources to the app's: the ids here are the app's own.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        readonly Type resourceClass;

        public Resources(Type resourceClass)
        {
            this.resourceClass = resourceClass;
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        // The id aapt gave the resource of that type ("drawable", "layout", ...) and name; 0 when there is none.
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            FieldInfo field = Fields(defType).FirstOrDefault(f => f.Name == name);
            return field == null ? 0 : (int)field.GetRawConstantValue();
        }

        public Drawable GetDrawable(int id)
        {
            FieldInfo field = Fields("drawable").FirstOrDefault(f => (int)f.GetRawConstantValue() == id)
                ?? throw new NotFoundException($"Resource ID #0x{id:x}");
            return new BitmapDrawable(this, Bitmap.Decode(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", field.Name + ".png")));
        }

        IEnumerable<FieldInfo> Fields(string type)
        {
            Type nested = resourceClass?.GetNestedType(type, BindingFlags.Public | BindingFlags.IgnoreCase);
            return nested == null ? new FieldInfo[0] : nested.GetFields().Where(f => f.IsLiteral);
        }
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        Resources resources;

        public virtual string PackageName => GetType().Assembly.GetName().Name.ToLowerInvariant();

        // The app's resources: its Resource class (Resource.Designer.cs) names them.
        public virtual Resources Resources => resources ?? (resources = new Resources(GetType().Assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested)));
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();
        public int ThemeResId { get; private set; }
        public bool IsFinishing { get; private set; }

        // The activity the launcher starts: the one marked MainLauncher in the app's assembly.
        public static Type FindMainLauncher(Assembly app)
        {
            return app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        }

        public virtual void SetTheme(int resid)
        {
            ThemeResId = resid;
        }

        public void Finish()
        {
            IsFinishing = true;
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        // The system's side of the activity's life.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
    }
}

namespace Android.Views
{
    public enum WindowFeatures
    {
        ActionBar = 8
    }

    [Flags]
    public enum GravityFlags
    {
        Right = 5
    }

    public class Window
    {
        public IList<WindowFeatures> Features { get; } = new List<WindowFeatures>();

        public bool RequestFeature(WindowFeatures featureId)
        {
            Features.Add(featureId);
            return true;
        }
    }

    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public Drawable Background { get; set; }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        string text;

        public TextView(Context context) : base(context)
        {
        }

        // New text has no links: Linkify finds them in the text it is given.
        public string Text
        {
            get => text;
            set
            {
                text = value;
                Links.Clear();
            }
        }

        // The text's clickable links (Linkify's URL spans): the text shown and the address it opens.
        public IList<KeyValuePair<string, string>> Links { get; } = new List<KeyValuePair<string, string>>();
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }
}

namespace Android.Text.Util
{
    [Flags]
    public enum MatchOptions
    {
        WebUrls = 1,
        EmailAddresses = 2,
        PhoneNumbers = 4,
        All = 15
    }

    public static class Linkify
    {
        static readonly (MatchOptions Option, Regex Pattern, Func<string, string> Address)[] Kinds =
        {
            (MatchOptions.EmailAddresses, new Regex(@"[\w.%+-]+@[\w-]+(\.[\w-]+)+"), s => "mailto:" + s),
            (MatchOptions.WebUrls, new Regex(@"\b(https?://|www\.)[^\s<>""]*[^\s<>"".,;:!?)]|\b[\w-]+(\.[\w-]+)*\.(com|org|net|edu|gov|uk|au|io)\b(/[^\s<>""]*[^\s<>"".,;:!?)])?", RegexOptions.IgnoreCase),
                s => s.Contains("://") ? s : "http://" + s),
            (MatchOptions.PhoneNumbers, new Regex(@"\+?\(?\d[\d ().-]{5,}\d"), s => "tel:" + Regex.Replace(s, @"[^\d+]", ""))
        };

        // Makes the web addresses, e-mail addresses and phone numbers in the view's text into links; true when any.
        public static bool AddLinks(TextView text, MatchOptions mask)
        {
            var found = new List<(int Start, int End, string Text, string Address)>();
            foreach (var kind in Kinds.Where(k => mask.HasFlag(k.Option)))
            {
                foreach (Match match in kind.Pattern.Matches(text.Text ?? ""))
                {
                    bool overlaps = found.Any(f => match.Index < f.End && f.Start < match.Index + match.Length);
                    if (!overlaps && (kind.Option != MatchOptions.PhoneNumbers || match.Value.Count(char.IsDigit) >= 7))
                    {
                        found.Add((match.Index, match.Index + match.Length, match.Value, kind.Address(match.Value)));
                    }
                }
            }
            foreach (var link in found.OrderBy(f => f.Start))
            {
                text.Links.Add(new KeyValuePair<string, string>(link.Text, link.Address));
            }
            return found.Count > 0;
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id)
        {
            return context.Resources.GetDrawable(id);
        }
    }
}
