/*
 * Code-behind for the cardio page; it only builds the page's markup-defined controls.
 */
using Xamarin.Forms;

namespace InspirePhone.Views
{
    public partial class CardioPage : ContentPage
    {
        public CardioPage()
        {
            InitializeComponent();
        } 
    }
}
