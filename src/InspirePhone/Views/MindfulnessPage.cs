/*
 * A content page that writes its runtime type name to debug output when it is constructed.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace InspirePhone.Views {
    public class MindfulnessPage : ContentPage {
        public MindfulnessPage() {
            System.Diagnostics.Debug.WriteLine($"InspirePhone: Page appeared: {this.GetType().Name}");
        }
    }
}
