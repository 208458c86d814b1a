/*
 * Last step of the mood flow's better branch. The Done command sends the mood-flow cache this page
 * received to the page the cache names as MoodEntryPage, so the page that started the flow gets
 * the same cache object back.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using InspirePhone.Interfaces;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using ICommand = System.Windows.Input.ICommand;

namespace InspirePhone.ViewModels
{
    public class MoodFlowBetterViewModel : MoodFlowViewModel, INavBarAware
    {
        public bool ShowBackButton  => false;

        public MoodFlowBetterViewModel(INavigationService navigationService, IPageDialogService dialogService, IApiService apiService,
            ILocalDbService localDbService) : base(navigationService, apiService)
        {
            Title = "Mood Flow Better Page";
        }

        public ICommand DoneButton => new Command(async () => await DoneButtonTapped());

        private async Task DoneButtonTapped()
        {
            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData }
            };
            // The cache goes under App.MoodFlowParamKey, the key that the mood-flow base classes
            // read in OnNavigatingTo.
            await _navigationService.NavigateAsync(MoodFlowData.MoodEntryPage, navParams);
        }
    }
}
