/*
 * Success screen at the end of the mood flow. It has two exits, and both pass the current
 * mood-flow cache on under App.MoodFlowParamKey: back to the page named in the cache's
 * MoodEntryPage, or forward to SmallStepPage.
 */
using InspirePhone.Interfaces;
using Prism.Navigation;
using Xamarin.Forms; 
using System.Threading.Tasks;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;

namespace InspirePhone.ViewModels
{
    public class MoodSuccessViewModel : MoodFlowViewModel, INavBarAware
    {
        public bool ShowBackButton  => false;

        public MoodSuccessViewModel(INavigationService navigationService, IApiService apiService) 
            : base(navigationService, apiService)
        {
            Title = "Nicely done!";
        }

        /// <summary>
        /// This navigates by name to the page that started the flow, rather than going back one
        /// page in the navigation stack.
        /// </summary>
        public ICommand BackCommand => new Command(async () =>
        {
            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData }
            };
            await _navigationService.NavigateAsync(MoodFlowData.MoodEntryPage, navParams);
        });

        public ICommand SmallStepCommand => new Command(async () => await SmallStepTapped());

        private async Task SmallStepTapped()
        {
            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData }
            };
            await _navigationService.NavigateAsync("SmallStepPage", navParams);
        }
    }
}
