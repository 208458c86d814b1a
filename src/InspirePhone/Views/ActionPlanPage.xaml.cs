/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its XAML.
 */
using Xamarin.Forms;

namespace InspirePhone.Views
{
    public partial class ActionPlanPage : ContentPage
    {
        public ActionPlanPage()
        {
            // Builds the page's controls from the XAML; named elements are unset before this.
            InitializeComponent();
        }
    }
}
