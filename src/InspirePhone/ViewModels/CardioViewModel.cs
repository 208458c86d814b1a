/*
 * Sets the page title and otherwise adds nothing to the shared base view model.
 */
using Prism.Navigation;
using Xamarin.Forms;
using InspirePhone.Interfaces;

namespace InspirePhone.ViewModels
{
	public class CardioViewModel : BaseViewModel
	{
		public CardioViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
		{
			Title = "Cardio Page";
		}
	}
}
