/*
 * Minimal view model for the date-completed page: it only sets the title and, through
 * INavBarAware, asks the nav bar to show a back button.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;


namespace InspirePhone.ViewModels
{
    public class DateCompletedViewModel : BaseViewModel, INavBarAware
    {
        public bool ShowBackButton => true;
        public DateCompletedViewModel(
            INavigationService navigationService, IApiService apiService)
            : base(navigationService, apiService)
        {
            Title = "Date Completed";
        }
    }
}
