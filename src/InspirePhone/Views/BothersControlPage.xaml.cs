/*
 * A Xamarin.Forms page whose layout is defined in XAML compiled at build time.
 */
using InspirePhone.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BothersControlPage : ContentPage
	{
		public BothersControlPage ()
		{
			// Builds the XAML-declared elements; named element fields stay null until this runs.
			InitializeComponent ();
		}
	}
}
