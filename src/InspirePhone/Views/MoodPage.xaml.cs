/*
 * Code-behind for a Xamarin.Forms page; its constructor only builds the layout declared in the
 * paired XAML.
 */
using InspirePhone.Controls;
using InspirePhone.ViewModels;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;
namespace InspirePhone.Views
{
    public partial class MoodPage : ContentPage
    {
        public MoodPage()
        {
            InitializeComponent();
        }
    }
}
