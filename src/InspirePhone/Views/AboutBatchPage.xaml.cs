/*
 * Page code-behind that loads its compiled XAML and handles a ViewCell's property changes, giving
 * long Label group headers a height of 40.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutBatchPage : ContentPage
    {
        public AboutBatchPage()
        {
            InitializeComponent();
        }

        void ViewCell_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only an IsGroupHeader change resizes; the cell's view must be a Label whose text
            // exceeds 30 characters, so 31 characters qualify and 30 do not.
            if (e.PropertyName == "IsGroupHeader")
            {
                ViewCell cell = (ViewCell)sender;
                Label lbl = cell.View as Label;
                if (lbl != null && lbl.Text.Length > 30)
                {
                    cell.Height = 40;
                }
            }
        }
    }
}
