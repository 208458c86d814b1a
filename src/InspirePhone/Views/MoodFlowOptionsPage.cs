/*
 * When instantiated, this content page logs its runtime type name through the debug writer.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace InspirePhone.Views {
    public class MoodFlowOptionsPage : ContentPage {
        public MoodFlowOptionsPage() {
            System.Diagnostics.Debug.WriteLine($"InspirePhone: Page appeared: {this.GetType().Name}");
        }
    }
}
