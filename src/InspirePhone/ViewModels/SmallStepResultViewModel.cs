/*
 * Asks the user how a small step went and closes out the goal. On navigation it loads the outcome
 * titles of the local SmallStepResult sets into a selectable list, and tapping an item enables
 * Next only while that item is selected. Next takes the selected outcome, stores it on the goal,
 * marks the goal Completed, PUTs it and replaces MoodFlowData.Goal with the server's copy. It then
 * routes to the better page or to the worse-or-same page.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.CentaurModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using static InspirePhone.Controls.TabBar;

namespace InspirePhone.ViewModels
{
    public class SmallStepResultViewModel : MoodFlowViewModel, INavBarAware
    {
        #region -- Private Fields --

        private readonly IPageDialogService _dialogService;
        private readonly ILocalDbService _localDbService;
        private bool isNextButtonEnabled;

        #endregion

        #region -- Public Properties -- 

        public bool ShowBackButton => false;

        public SelectableObservableCollection<string> SmallStepResultsList { get; set; }

        public bool IsNextButtonEnabled
        {
            get => isNextButtonEnabled;
            set => SetProperty(ref isNextButtonEnabled, value);
        }

        public ICommand SmallStepResultCommand => new Xamarin.Forms.Command<SelectableItem>(SmallStepResultTapped);

        public ICommand NextCommand => new Xamarin.Forms.Command(async () => await TaskUtilities.FireSafeAsync(NextButtonTapped(), this, navigationParameters));

        #endregion

        #region -- Overrides --

        public SmallStepResultViewModel(INavigationService navigationService,
                                          IPageDialogService dialogService,
                                          IApiService apiService,
                                          ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;
            Title = "";
            IsNextButtonEnabled = false;
            SmallStepResultsList = new SelectableObservableCollection<string>();
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            await GetSmallStepResults();
        }

        #endregion

        #region -- Private Helpers --

        private async Task NextButtonTapped()
        {
            // The data of the first selected item is the outcome; Next becomes enabled only once
            // an item is selected.
            string outcome = SmallStepResultsList.Where(x => x.IsSelected == true).FirstOrDefault().Data.ToString();

            MoodFlowData.Goal.Outcome = outcome;
            MoodFlowData.Goal.Status = Hl7.Fhir.Model.Goal.GoalLifecycleStatus.Completed;
            MoodFlowData.Goal = await JsonToObject<CentaurGoal>.PutAsync(_apiService, "centaur/Goal", JsonConvert.SerializeObject(MoodFlowData.Goal));

            var navigationParams = new NavigationParameters { { App.MoodFlowParamKey, MoodFlowData } };
            // Only "Better" leads somewhere different; "Same" and every other outcome title go to
            // MoodFlowWorseSamePage.
            switch (outcome)
            {
                case "Better":
                    await _navigationService.NavigateAsync("MoodFlowBetterPage", navigationParams);
                    break;

                case "Same":
                    await _navigationService.NavigateAsync("MoodFlowWorseSamePage", navigationParams);
                    break;

                default:
                    await _navigationService.NavigateAsync("MoodFlowWorseSamePage", navigationParams);
                    break;
            }
        }

        private async Task GetSmallStepResults()
        {
            // Clearing first keeps the list from growing each time the page is shown.
            SmallStepResultsList.Clear();
            // Task.Run moves the local database call off the calling thread. The grouping is
            // deferred LINQ, so it runs when the foreach enumerates. Rows sharing an ID collapse
            // to the first row, so each ID contributes one title.
            var sets = await Task.Run(() => _localDbService.GetSetsByName("SmallStepResult")
                                                       .GroupBy(x => x.ID)
                                                       .Select(group => group.First())
                                                       .Select(x => x.Title));

            foreach (var item in sets)
            {
                SmallStepResultsList.Add(new SelectableItem<string>(item));
            }
        }

        private void SmallStepResultTapped(SelectableItem item)
        {
            // The item's IsSelected already reflects the tap here, so deselecting an item turns
            // Next off.
            if (item.IsSelected)
            {
                IsNextButtonEnabled = true;
                return;
            }
            IsNextButtonEnabled = false;
        }
        #endregion

    }
}
