/*
 * View model for the social page; it only sets the page title.
 */
using InspirePhone.Interfaces;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class SocialViewModel : BaseViewModel
    {
        public SocialViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            Title = "Social Page";
        }
    }
}
