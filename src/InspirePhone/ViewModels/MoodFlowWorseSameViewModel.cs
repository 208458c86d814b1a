/*
 * Worse-or-same branch of the mood flow. It ends through the Done command, which hands the
 * mood-flow cache back to the page named in the cache's MoodEntryPage.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;
using Xamarin.Forms;
using ICommand = System.Windows.Input.ICommand;

namespace InspirePhone.ViewModels
{
    public class MoodFlowWorseSameViewModel : MoodFlowViewModel, INavBarAware
    {
        private readonly ILocalDbService _localDbService;

        public bool ShowBackButton  => false;

        public MoodFlowWorseSameViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
        }

        /// <summary>
        /// Each read of this property builds a new Command. Tapping it passes the cache that
        /// OnNavigatingTo last stored, under App.MoodFlowParamKey, to the flow's entry page.
        /// </summary>
        public ICommand DoneButton => new Command(async () => await DoneButtonTapped());

        private async Task DoneButtonTapped()
        {
            var navParams = new NavigationParameters
            {
                {App.MoodFlowParamKey, MoodFlowData}
            };
            await _navigationService.NavigateAsync(MoodFlowData.MoodEntryPage, navParams);
        }

    }
}
