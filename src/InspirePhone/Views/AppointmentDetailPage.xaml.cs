/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views {
    public partial class AppointmentDetailPage : ContentPage {
        public AppointmentDetailPage() {
            // Builds the XAML content, so it must run before named elements are used.
            this.InitializeComponent();
        }
    }
}
