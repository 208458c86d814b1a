/*
 * Constructing this content page logs a debug line with the page's runtime type name.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace InspirePhone.Views {
    public class MoodFlowAnxiousPage : ContentPage {
        public MoodFlowAnxiousPage() {
            System.Diagnostics.Debug.WriteLine($"InspirePhone: Page appeared: {this.GetType().Name}");
        }
    }
}
