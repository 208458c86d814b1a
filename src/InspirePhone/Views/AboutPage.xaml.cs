/*
 * Code-behind for a content page whose XAML is compiled at build time; the constructor only loads
 * that markup.
 */
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage {
        public AboutPage() {
            // Builds the XAML-declared controls; any named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
