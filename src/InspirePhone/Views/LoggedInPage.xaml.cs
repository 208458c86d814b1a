/*
 * Code-behind for a compiled XAML content page that only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoggedInPage : Xamarin.Forms.ContentPage
    {
        public LoggedInPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
