/*
 * Sets the page title and otherwise adds nothing to the shared base view model.
 */
using Prism.Navigation;
using Xamarin.Forms;
using InspirePhone.Interfaces;

namespace InspirePhone.ViewModels
{
	public class ConquerViewModel : BaseViewModel
	{
		public ConquerViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
		{
			Title = "Conquer Page";
		}
	}
}
