/*
 * Displays a page whose content is defined entirely by its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    public partial class DateCompletedPage : ContentPage
    {
        public DateCompletedPage()
        {
            InitializeComponent();
        }

    }
}
