/*
 * Page code-behind whose constructor only builds the XAML-defined layout, which XamlCompilation
 * compiles at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallStepCommitPage : ContentPage
    {
        public SmallStepCommitPage()
        {
            InitializeComponent();
        }
    }
}
