/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its XAML.
 */
namespace InspirePhone.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class MoodSuccessPage : ContentPage
    {
        public MoodSuccessPage()
        {
            // Builds the XAML-declared controls, so it must run before any are used.
            InitializeComponent();
        }
    }
}
