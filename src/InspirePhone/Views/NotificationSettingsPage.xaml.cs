
/*
 * Code-behind for a Xamarin.Forms page whose layout is declared in XAML, compiled ahead of time
 * and loaded by the constructor.
 */
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationSettingsPage : ContentPage
    {
        #region Constructor
        public NotificationSettingsPage()
        {
            // Builds the controls declared in the XAML; without this call the page shows nothing.
            InitializeComponent();
        }
        #endregion
    }
}
