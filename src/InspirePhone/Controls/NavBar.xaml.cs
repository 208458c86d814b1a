using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Controls
{
    /// <summary>
    /// The bar at the top of a page: a back arrow when the page's view model shows one
    /// (INavBarAware.ShowBackButton, running its NavigateBackCommand) and the page title.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavBar : ContentView
    {
        public NavBar()
        {
            InitializeComponent();
        }
    }
}
