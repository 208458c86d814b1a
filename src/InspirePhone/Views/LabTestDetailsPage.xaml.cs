/*
 * Xamarin.Forms page code-behind whose layout comes from its XAML, compiled at build time.
 */
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabTestDetailsPage : ContentPage
    {
        public LabTestDetailsPage()
        {
            // Builds the XAML-declared controls; without it the page shows nothing.
            InitializeComponent();
        }
    }
}
