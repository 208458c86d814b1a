/*
 * Minimal view model that only sets the page title to "Experts Page"; everything else comes from
 * BaseViewModel.
 */
using InspirePhone.Interfaces;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class ExpertsViewModel : BaseViewModel
    {
        public ExpertsViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService, apiService)
        {
            Title = "Experts Page";
        }
    }
}
