/*
 * A Xamarin.Forms ViewCell whose content is built from its paired XAML markup.
 */
using Xamarin.Forms;

namespace InspirePhone.ViewCells
{
    public partial class MhapLifestyleCard : ViewCell
    {
        public MhapLifestyleCard()
        {
            // Loads the XAML layout; controls named in it exist only after this call.
            InitializeComponent();
        }
    }
}
