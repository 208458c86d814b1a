/*
 * A content page whose constructor writes a debug message containing its runtime type name.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace InspirePhone.Views {
    public class MoodFlowDepressedPage : ContentPage {
        public MoodFlowDepressedPage() {
            System.Diagnostics.Debug.WriteLine($"InspirePhone: Page appeared: {this.GetType().Name}");
        }
    }
}
