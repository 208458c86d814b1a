/*
 * Code-behind for the tracking page; it only loads its XAML layout.
 */
using Xamarin.Forms;

namespace InspirePhone.Views
{
	public partial class TrackingPage : ContentPage
	{
		public TrackingPage ()
		{
			InitializeComponent ();
		}
	}
}
