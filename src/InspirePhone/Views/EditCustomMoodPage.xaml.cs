using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditCustomMoodPage : ContentPage
    {
        public EditCustomMoodPage()
        {
            InitializeComponent();
        }
    }
}
