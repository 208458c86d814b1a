/*
 * Code-behind for the small-step reminder card, a ViewCell whose compiled XAML is loaded by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallStepReminderCard : ViewCell
    {
        public SmallStepReminderCard()
        {
            InitializeComponent();
        }
    }
}
