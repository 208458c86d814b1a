/*
 * A page whose entire UI is defined in XAML compiled at build time.
 */
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactsPage : ContentPage
	{
		public ContactsPage()
		{
			// Loads the XAML element tree; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
