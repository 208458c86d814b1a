/*
 * Code-behind for a compiled XAML page, whose constructor builds the markup-defined layout through
 * InitializeComponent.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoodFlowBetterPage : ContentPage {
        public MoodFlowBetterPage() {
            InitializeComponent();
        }
    }
}
