/*
 * A list cell whose content is built from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChallengeTipCard : ViewCell
    {
        public ChallengeTipCard()
        {
            // Builds the cell's view tree from the XAML before the cell is shown.
            InitializeComponent();
        }
    }
}
