/*
 * Xamarin.Forms page whose constructor only loads its XAML layout.
 */
namespace InspirePhone.Views {
    using Xamarin.Forms;

    public partial class HomePage : ContentPage {

        public HomePage() {
            // Builds the XAML controls; anything using them must come after.
            this.InitializeComponent();
        }
    }
}
