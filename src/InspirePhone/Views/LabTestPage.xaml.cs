/*
 * Page code-behind that loads its XAML layout and animates the scroll view back to the top when an
 * editor loses focus.
 */
using Xamarin.Forms;

namespace InspirePhone.Views
{	
    public partial class LabTestPage : ContentPage
	{
        public LabTestPage ()
		{
            InitializeComponent();
            
		}

        private void Editor_Unfocused(object sender, FocusEventArgs e)
        {
            // Position 0,0 is the top-left corner of the scrolled content.
            scrollView.ScrollToAsync(0,0,true);
        }
    }

}
