/*
 * Declares a Xamarin.Forms page whose layout comes from its companion XAML markup.
 */
namespace InspirePhone.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class MoreMenuItemsPage : Xamarin.Forms.ContentPage {
        
        public MoreMenuItemsPage() {
            // Builds the page's controls from the XAML, so it must run before they are used.
            this.InitializeComponent();
        }
    }
}
