/*
 * Acts as the Android launcher activity. It sets layout resources and theme, starts Xamarin.Forms
 * and the image, HTML label, popup and carousel plugins, and hooks global exception logging before
 * loading the shared App. The application attribute turns off Android backup of app data.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CarouselView.FormsPlugin.Android;

[assembly: Application(AllowBackup = false)]
namespace InspirePhone.Droid
{
    /// <summary>
    /// The activity starts with the splashscreen theme. Declaring screen size and orientation
    /// changes means rotation does not recreate the activity.
    /// </summary>
    [Activity(Label = "Inspire", Icon = "@drawable/icon", Theme = "@style/splashscreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]

    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The tab and toolbar layouts are set before base.OnCreate, as FormsAppCompatActivity
            // expects.
            TabLayoutResource = Resource.Layout.Tabbar; ;
            ToolbarResource = Resource.Layout.Toolbar;
            Window.RequestFeature(Android.Views.WindowFeatures.ActionBar);

            // Switches from the splash theme to the main theme before the base creates the
            // content.
            SetTheme(Resource.Style.MainTheme);

            base.OnCreate(bundle);
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(null);
            LabelHtml.Forms.Plugin.Droid.HtmlLabelRenderer.Initialize();

            // The handlers are attached before Forms starts and the App loads, so errors thrown
            // during startup also reach ErrorLogger.
            System.AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(Helpers.ErrorLogger.UnhandledException);
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += new System.EventHandler<System.Threading.Tasks.UnobservedTaskExceptionEventArgs>(Helpers.ErrorLogger.UnobservedTaskException);

            Xamarin.Forms.Forms.Init(this, bundle);
            Rg.Plugins.Popup.Popup.Init(this, bundle);

            CarouselViewRenderer.Init();

            // Constructing App sets Application.Current, which the soft input setting below reads.
            // Resize shrinks the window above the keyboard rather than panning the content.
            LoadApplication(new App());

            // Disable form centering when keyboard appears 
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);
        }
    }
}
