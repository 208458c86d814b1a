/*
 * Xamarin.Forms page whose constructor only builds the controls declared in its paired XAML.
 */
using Xamarin.Forms;

namespace InspirePhone.Views
{
    public partial class TestEntryPage : ContentPage
    {
        public TestEntryPage()
        {
            // Generated from the XAML; named controls are null until this call runs.
            InitializeComponent();
        }
    }
}
