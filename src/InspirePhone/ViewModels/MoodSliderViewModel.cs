/*
 * Mood slider step of the mood flow. On arrival it loads the page text and the slider end labels
 * from the local database, then records which page started the flow. The Next button stays
 * disabled until the slider moves above zero. Tapping Add saves the value through MoodHelper and
 * navigates to the page MoodHelper picks for that value, passing along the saved record's id and
 * the entry page.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using InspirePhone.Behaviors;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.SimsModels;
using Prism.Navigation;
using Xamarin.Forms;
using ICommand = System.Windows.Input.ICommand;

namespace InspirePhone.ViewModels
{
    public class MoodSliderViewModel : MoodFlowViewModel, INavBarAware
    {
        private readonly ILocalDbService _localDbService;
        private string pageTitle;
        private string sliderLeftText;
        private string sliderRightText;
        private string linkText;
        private int sliderValue;
        private bool isNextButtonEnabled;

        public bool ShowBackButton  => false;

        public MoodSliderViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) :
            base(navigationService, apiService)
        {
            _localDbService = localDbService;
        }

        public string PageTitle
        {
            get => pageTitle;
            set => SetProperty(ref pageTitle, value);
        }

        public string SliderLeftText
        {
            get => sliderLeftText;
            set => SetProperty(ref sliderLeftText, value);
        }

        public string SliderRightText
        {
            get => sliderRightText;
            set => SetProperty(ref sliderRightText, value);
        }

        public string LinkText
        {
            get => linkText;
            set => SetProperty(ref linkText, value);
        }

        public string MoodEntryPage { get; set; }

        public int SliderValue
        {
            get => sliderValue;
            set
            {
                if (SetProperty(ref sliderValue, value))
                {
                    // Zero counts as no answer yet: any value above 0 enables Next, and moving
                    // back to 0 disables it again.
                    IsNextButtonEnabled = sliderValue > 0;
                }
            }
        }

        public bool IsNextButtonEnabled
        {
            get => isNextButtonEnabled;
            set => SetProperty(ref isNextButtonEnabled, value);
        }

        public ICommand CancelCommand => new Command(async () => await _navigationService.GoBackAsync());

        /// <summary>
        /// FireSafeAsync wraps the save-and-navigate task, so a failure is handed to TaskUtilities
        /// with ErrorType.Generic.
        /// </summary>
        public ICommand AddCommand => new Command(async () => await TaskUtilities.FireSafeAsync(AddButtonTapped(), this, navigationParameters, ErrorType.Generic));

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // This method is async void. The busy flag covers only the two database reads, and
            // MoodEntryPage is read from the parameters after those reads finish.
            IsBusy = true;
            await GetSliderProperties();
            IsBusy = false;

            MoodEntryPage = parameters["MoodEntryPage"]?.ToString();
        }

        private async Task AddButtonTapped()
        {
            var moodHelper = new MoodHelper(_apiService);

            //save user response
            var savedMood = await moodHelper.SaveMoodValue(sliderValue);

            // The next page depends on the slider value. The navigation parameters carry the id of
            // the mood just saved, so the following step can refer back to that record.
            string pageToNavigate = moodHelper.GetNextMoodFlowPage(sliderValue);
            var navParams = moodHelper.GetMoodFlowNavParams(savedMood.Id, sliderValue, MoodEntryPage);
            await _navigationService.NavigateAsync(pageToNavigate, navParams);
        }

        private async Task GetSliderProperties()
        {
            // Both lookups run on the thread pool. The first entry of the SliderRangeText set
            // labels the left end and the last entry labels the right; a set with one entry puts
            // the same text on both ends.
            var mhapItem = await Task.Run(() => _localDbService.GetMhapItemByTitle("Mood"));
            var sliders = await Task.Run(() => _localDbService.GetSets("SliderRangeText"));

            PageTitle = mhapItem.Body;
            LinkText = mhapItem.Button1Text;
            SliderLeftText = sliders.FirstOrDefault();
            SliderRightText = sliders.LastOrDefault();
        }
    }
}
