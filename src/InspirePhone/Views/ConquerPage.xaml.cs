/*
 * Code-behind for the conquer page; it only builds the page's markup-defined controls.
 */
using Xamarin.Forms;

namespace InspirePhone.Views
{
    public partial class ConquerPage : ContentPage
    {
        public ConquerPage()
        {
            InitializeComponent();
        } 
    }
}
