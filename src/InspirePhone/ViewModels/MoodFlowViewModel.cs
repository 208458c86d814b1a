/*
 * Base class for the non-tabbed mood-flow pages. Each instance starts with an empty MoodFlowCache,
 * and OnNavigatingTo swaps in the cache sent under App.MoodFlowParamKey. When no cache was passed,
 * it keeps the empty one.
 */
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class MoodFlowViewModel : BaseViewModel
    {
        protected MoodFlowCache MoodFlowData;

        public MoodFlowViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            MoodFlowData = new MoodFlowCache();
        }

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);

            if (parameters[App.MoodFlowParamKey] != null)
                MoodFlowData = parameters.GetValue<MoodFlowCache>(App.MoodFlowParamKey);
        }
    }
}
