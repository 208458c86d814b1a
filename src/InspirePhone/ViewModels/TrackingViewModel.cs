/*
 * View model for the tracking page that sets only its title and relies on BaseViewModel for
 * navigation and API services.
 */
using Prism.Navigation;
using InspireShared.Models;
using InspirePhone.Interfaces;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class TrackingViewModel : BaseViewModel
    {
        public TrackingViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            Title = "Tracking Page";
        }
    }
}
