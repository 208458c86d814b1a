/*
 * A Xamarin.Forms list cell whose entire layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllDoneHomeCard : ViewCell
    {
        public AllDoneHomeCard()
        {
            // Builds that XAML layout; without this call the cell shows nothing.
            InitializeComponent();
        }
    }
}
