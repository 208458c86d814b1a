/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
namespace InspirePhone.Views
{
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsGeneralPage
    {
        public ContactUsGeneralPage()
        {
            // Builds the page's XAML-defined elements; they are not created without this call.
            this.InitializeComponent();
        }
    }
}
