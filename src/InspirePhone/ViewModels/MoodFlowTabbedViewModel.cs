/*
 * Tabbed counterpart of the mood-flow base class. Each instance starts with an empty
 * MoodFlowCache. On each navigation in, it replaces that cache with one passed under
 * App.MoodFlowParamKey, if one is present, so flow state travels between pages as a navigation
 * parameter.
 */
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class MoodFlowTabbedViewModel : TabbedBaseViewModel
    {
        protected MoodFlowCache MoodFlowData;

        public MoodFlowTabbedViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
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
