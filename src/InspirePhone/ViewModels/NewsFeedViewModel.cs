/*
 * Backs the news feed page: it sets the page title and reports that the nav bar should show a back
 * button.
 */
using InspirePhone.Interfaces;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class NewsFeedViewModel : BaseViewModel, INavBarAware
    {
        public bool ShowBackButton => true;

        public NewsFeedViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            Title = "News feed";
        }
    }
}
