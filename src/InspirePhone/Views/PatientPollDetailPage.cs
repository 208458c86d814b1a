/*
 * A content page that, at construction, writes its own runtime type name to debug output.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace InspirePhone.Views {
    public class PatientPollDetailPage : ContentPage {
        public PatientPollDetailPage() {
            System.Diagnostics.Debug.WriteLine($"InspirePhone: Page appeared: {this.GetType().Name}");
        }
    }
}
