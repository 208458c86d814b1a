/*
 * List cell whose visual layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.ViewCells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActionTodayCard : ViewCell
	{
		public ActionTodayCard()
		{
			// Builds the cell's views from its XAML markup.
			InitializeComponent();
		}
	}
}
