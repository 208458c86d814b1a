/*
 * Code-behind for a content page with no logic of its own; the whole layout comes from its
 * build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using InspirePhone.Controls;
using Prism.Commands;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallStepResultPage : ContentPage
    {
        public SmallStepResultPage()
        {
            InitializeComponent();
        }
    }
}
