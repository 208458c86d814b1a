/*
 * One step of the mood flow: it shows the item the user chose to focus on and asks how much
 * control they have over it. The options are loaded once from local "MoodControl" sets, with one
 * entry per set id. Tapping an option enables Next. Next stores the first selected title and its
 * set id in MoodFlowData and moves on to SmallStepPage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    /// <summary>
    /// Reads and extends MoodFlowData, which is passed on to the next page.
    /// </summary>
    public class BothersControlViewModel : MoodFlowViewModel, INavBarAware
    {
        readonly IPageDialogService _dialogService;
        readonly ILocalDbService _localDbService;
        private string bother;
        private bool isNextButtonEnabled;

        public bool ShowBackButton => true;

        public FormattedString BothersControlHeader { get; set; }
        public string BothersControlSubHeader { get; set; }
        public string Bother { get => bother; set => SetProperty(ref bother, value); }
        public bool IsNextButtonEnabled { get => isNextButtonEnabled; set => SetProperty(ref isNextButtonEnabled, value); }
        public SelectableObservableCollection<string> BothersControlItems { get; set; }
        public ICommand NextCommand => new Command(async () => await NextButtonTapped());
        public ICommand BothersControlItemCommand => new Command<SelectableItem>(BothersControlItemTapped);

        public BothersControlViewModel(INavigationService navigationService,
            IPageDialogService dialogService,
            IApiService apiService,
                                ILocalDbService localDbService)
            : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;
            // A single space, so the nav bar title is present but blank.
            Title = " ";
            SetHeader();
            IsNextButtonEnabled = false;
            BothersControlItems = new SelectableObservableCollection<string>();
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Refreshed on each visit, because MoodFlowData.FocusOn comes from the earlier page.
            GetFocusedOnBother();

            // Options load only when the collection is empty, so returning to the page keeps the
            // existing list and selection.
            if (BothersControlItems.Count == 0)
            {
                await GetBotherControlItems();
            }
        }

        private void BothersControlItemTapped(SelectableItem item)
        {
            // Next follows the tapped item's selected state, so deselecting it disables the
            // button.
            IsNextButtonEnabled = item.IsSelected;
        }

        private async Task NextButtonTapped()
        {
            // Takes the first selected title, or null when nothing is selected.
            MoodFlowData.Control = BothersControlItems.SelectedItems.FirstOrDefault()?.Data;
            MoodFlowData.MoodControlId = GetMoodControlId(MoodFlowData.Control);

            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData }
            };
            await _navigationService.NavigateAsync("SmallStepPage", navParams);
        }

        private void SetHeader()
        {
            var formattedString = new FormattedString();
            // The header is two spans: a plain lead-in sentence, then the question in 24-point
            // bold.
            formattedString.Spans.Add(new Span
            {
                Text = $"Take a minute to think about what you do and don't control about what bothers you. "
            });
            formattedString.Spans.Add(new Span
            {
                Text = "How much control do you have over it?",                
                FontSize = 24,
                FontAttributes = FontAttributes.Bold
            });
            BothersControlHeader = formattedString;
            BothersControlSubHeader = "Tap to select one";
        }

        private async Task GetBotherControlItems()
        {
            BothersControlItems.Clear();
            // Sets are grouped by ID and the first of each group is kept, so a set returned twice
            // appears once. Only titles are shown.
            var setsEnums = await Task.Run(() => _localDbService.GetSetsByName("MoodControl")
                                                .GroupBy(x => x.ID).Select(group => group.First())
                                                .Select(x => x.Title));
            foreach (var set in setsEnums)
            {
                BothersControlItems.Add(new SelectableItem<string>(set));
            }
        }

        private void GetFocusedOnBother()
        {
            Bother = $"You chose: {MoodFlowData.FocusOn}";
        }

        private int GetMoodControlId(string moodControl)
        {
            // The title is mapped back to a set id; -1 means no set has that title, including when
            // the title is null.
            return _localDbService.GetSetByTitle(moodControl)?.ID ?? -1;
        }
    }
}
