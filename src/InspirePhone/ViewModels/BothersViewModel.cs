/*
 * Drives the mood-flow page where the user picks everything that is bothering them, and decides
 * where the flow goes next. On the first arrival it merges local bothers, the case's custom
 * bothers from the API and, when the flow can be exited, a "nothing is bothering me" entry. Later
 * arrivals either add a custom item returned by the add page or rebuild the list after the edit
 * page. Tap handling keeps that special entry apart from real bothers and enables Next when
 * anything is selected. Next stores the selection in MoodFlowData and routes to the success,
 * focus-on or control page, first saving the special answer remotely when it was chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using InspireShared.SimsModels;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspirePhone.Services;
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using InspireShared.CentaurModels;

namespace InspirePhone.ViewModels
{
    public class BothersViewModel : MoodFlowViewModel, INavBarAware
    {
        readonly IPageDialogService _dialogService;
        readonly ILocalDbService _localDbService;

        public BothersViewModel(INavigationService navigationService, 
                                    IPageDialogService dialogService,
                                    IApiService apiService,
                                    ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;
            
            Title = "Bothers";

            SetHeader();
            // Starts empty so OnNavigatedTo can treat an empty list as the signal to load bothers.
            BothersList = new SelectableObservableCollection<string>();
        }

        SelectableObservableCollection<string> bothersList;
        public SelectableObservableCollection<string> BothersList
        {
            get => bothersList;
            set => SetProperty(ref bothersList, value);
        }

        public FormattedString BothersHeader { get; set; }
        public string BothersSubHeader { get; set; }
        public bool ShowBackButton => true;

        bool isNextButtonEnabled;
        public bool IsNextButtonEnabled
        {
            get => isNextButtonEnabled;
            set => SetProperty(ref isNextButtonEnabled, value);
        }

        bool sideDrawerOpen;
        public bool SideDrawerOpen
        {
            get => sideDrawerOpen;
            set => SetProperty(ref sideDrawerOpen, value);
        }

        public ICommand BotherItemCommand => new Command<SelectableItem>(BotherItemTapped);
        /// <summary>
        /// Each read of these properties builds a new Command; Next runs through FireSafeAsync with
        /// the generic error type.
        /// </summary>
        public ICommand NextCommand => new Command(async () => await TaskUtilities.FireSafeAsync(NextButtonTapped(), this, navigationParameters, ErrorType.Generic));
        public ICommand AddOwnBotherCommand => new Command(async () => await AddOwnBotherTappedAsync());
        public ICommand EditOwnBotherCommand => new Command(async () => await EditOwnBotherTappedAsync());

        /// <summary>
        /// Filled by GetBothers only when the flow can be exited, and then used to find, move and
        /// exclude the special entry by its text.
        /// </summary>
        string NothingBotheringText = string.Empty;
        
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            SideDrawerOpen = false;

            // Only the first arrival loads the bothers, with IsBusy set around the load.
            if (BothersList.Count == 0)
            {
                IsBusy = true;
                await TaskUtilities.FireSafeAsync(GetBothers(), this, parameters, ErrorType.Generic);
                IsBusy = false;
            }
        
            //Only one custom item is passed in navigation parameters. Prism does not support lists.
            if(parameters["addedCustomItem"] != null)
            {
                var item = new SelectableItem<string>(parameters["addedCustomItem"].ToString(), true);

                //If this is called from MoodMonitor flow, move "Nothing is bothering me." to the end. Only call this once after adding an item.
                if (MoodFlowData.CanExitMoodFlow)
                {
                    // Removing and then re-adding the special entry keeps it last in the list.
                    var nothingBotheringItem = BothersList.Where(x => x.Data == NothingBotheringText).FirstOrDefault();
                    if(nothingBotheringItem != null)
                    {
                        BothersList.Remove(nothingBotheringItem);
                    }

                    BothersList.Add(item);
                    // The special entry is re-added unselected, so adding a custom bother clears
                    // that choice in this branch.
                    BothersList.Add(NothingBotheringText, false);
                }
                else
                {
                     BothersList.Add(item);
                }

                //Update next button state if needed
                BotherItemTapped(item);
            }

            //Only navigated from EditCustomMoodPage. Pass data is not sent back from that page.
            if (parameters["navigatedFrom"]?.ToString() == "EditCustomMoodPage")
            {
                //EditCustomMoodPage will modify MoodFlowData in case of delete/add/edit
                BothersList.Clear();
                // Every item is added unselected, and only items whose text is still in
                // SelectedBothers are selected again, so an item whose text is no longer listed
                // there stays unselected.
                foreach(var bother in MoodFlowData.AllBothersList)
                {
                    BothersList.Add(bother, false);
                }

                BothersList.Where(x => MoodFlowData.SelectedBothers.Contains(x.Data)).ToList().ForEach(x => x.IsSelected = true);

                // Called with no item, the method takes its else branch: it clears any selected
                // special entry and re-evaluates Next.
                BotherItemTapped();
                return;
            }
        }

        /// <summary>
        /// Keeps the special entry and real bothers from being selected together. For example, with
        /// "Work" selected, tapping the special entry into the selected state deselects "Work".
        /// Tapping "Work" afterwards, or making any other tap, deselects the special entry. Next is
        /// enabled while at least one item stays selected.
        /// </summary>
        void BotherItemTapped(SelectableItem item = null)                                                                                                                                                                                                                                                            
        {
            if (item?.Data.ToString() == NothingBotheringText && item.IsSelected)
            {
                BothersList.SelectedItems.ToList().ForEach(x =>
                {
                    if(x.Data != NothingBotheringText)
                    {
                        x.IsSelected = false;
                    }
                });
            }
            else
            {
                BothersList.ToList().ForEach(x =>
                {
                    if(x.Data == NothingBotheringText)
                    {
                        x.IsSelected = false;
                    }
                });
            }

            IsNextButtonEnabled = BothersList.SelectedItems.Count() > 0;
        }

        async Task NextButtonTapped()
        {
            // The selection is stored by text.
            MoodFlowData.SelectedBothers = BothersList.SelectedItems.Select(x => x.Data).ToList();
            // FocusOn is set only for a single choice. For example, one selection "Work" gives
            // FocusOn "Work", while two selections give an empty FocusOn for the focus-on page to
            // fill.
            MoodFlowData.FocusOn = (MoodFlowData.SelectedBothers.Count == 1) ? MoodFlowData.SelectedBothers.FirstOrDefault() : "";

            bool selectedNoBother = MoodFlowData.SelectedBothers.Where(x => x.Equals(NothingBotheringText)).Count() > 0;

            var navParams = new NavigationParameters();
            navParams.Add(App.MoodFlowParamKey, MoodFlowData);

            // The special choice is checked first, so it routes to the success page whatever else
            // might be selected.
            if (selectedNoBother)
            {
                //Persist to Centaur
                await TaskUtilities.FireSafeAsync(SaveNothingIsBothering(), this, navigationParameters, ErrorType.Generic);
                //Navigate
                await _navigationService.NavigateAsync("MoodSuccessPage", navParams);
            }
            else if(MoodFlowData.SelectedBothers.Count > 1)
            {
                //Navigate
                await _navigationService.NavigateAsync("BothersFocusOnPage", navParams);
            }
            else
            {
                //Navigate
                await _navigationService.NavigateAsync("BothersControlPage", navParams);
            }
        }

        /// <summary>
        /// The first save posts a completed response with the special text as its answer and keeps
        /// the returned Id in BothersId. Later saves copy that Id into the request and PUT it, so
        /// pressing Next again updates one response instead of creating another.
        /// </summary>
        async Task SaveNothingIsBothering()
        {
            var cqr = new CentaurQuestionResponse
            {
                CaseId = CaseId,
                ParentId = MoodFlowData.Id,
                Question = "What's bothering you?",
                Answers = new List<string> { NothingBotheringText },
                Status = Hl7.Fhir.Model.QuestionnaireResponse.QuestionnaireResponseStatus.Completed
            };

            if (string.IsNullOrEmpty(MoodFlowData.BothersId))
            {
                var result = await JsonToObject<CentaurQuestionResponse>.PostAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(cqr));
                MoodFlowData.BothersId = result.Id;
            }
            else
            {
                cqr.Id = MoodFlowData.BothersId;
                await JsonToObject<CentaurQuestionResponse>.PutAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(cqr));
            }
        }

        async Task AddOwnBotherTappedAsync()
        {
            var navParams = GetMoodFlowNavParams();
            await _navigationService.NavigateAsync("BothersAddPage", navParams);
        }

        async Task EditOwnBotherTappedAsync()
        {
            var navParams = GetMoodFlowNavParams();
            await _navigationService.NavigateAsync("EditCustomMoodPage", navParams);
        }
        
        /// <summary>
        /// Stores the full list and the current selection in MoodFlowData before leaving.
        /// OnNavigatedTo rebuilds the list from these values when the edit page returns. The extra
        /// keys mark the request as coming from this page for the bothers list.
        /// </summary>
        NavigationParameters GetMoodFlowNavParams()
        {
            MoodFlowData.AllBothersList = BothersList.Select(x => x.Data).ToList();
            MoodFlowData.SelectedBothers = BothersList.SelectedItems.Select(x => x.Data).ToList();

            var navParams = new NavigationParameters();
            navParams.Add(App.MoodFlowParamKey, MoodFlowData);
            navParams.Add("customType", "Bothers");
            navParams.Add("navigatedFrom", "BothersPage");

            return navParams;
        }

        void SetHeader()
        {
            var header = new FormattedString();
            header.Spans.Add(new Span { Text = "Sounds like you're not having the best day. " });
            header.Spans.Add(new Span { Text = "What's bothering you?", FontSize = 24, FontAttributes = FontAttributes.Bold });

            BothersHeader = header;
            BothersSubHeader = "Tap to select all that apply";
        }

        private async Task GetBothers()
        {
            // Sorts the local "Bothers" sets by SortOrder and drops rows that repeat an ID,
            // keeping the first in sort order; only titles remain. For example, rows (ID 3, order
            // 2) and (ID 3, order 1) yield the title of the order-1 row.
            var bothersList = _localDbService.GetSetsByName("Bothers")
                              .OrderBy(x => x.SortOrder)
                              .GroupBy(x => x.ID)
                              .Select(group => group.First())
                              .Select(x => x.Title).ToList();

            // The case's custom bothers from the API are added after the local ones, in the order
            // the API returns them.
            var centaurBothersList = await JsonToObject<List<CentaurCondition>>.GetAsync(_apiService, $"/centaur/ConditionByCaseId?caseId={CaseId}&type=Bothers&maxRows=");
            bothersList.AddRange(centaurBothersList.Select(x => x.Text));

            if (MoodFlowData.CanExitMoodFlow)
            {
                //Cache this for whenever a custom both is added
                NothingBotheringText = _localDbService.GetSet(36).Title;
                bothersList.Add(NothingBotheringText);
            }

            // Replacing the collection goes through SetProperty, so bindings pick up the new list.
            BothersList = new SelectableObservableCollection<string>(bothersList);
        }
    }
}
