/*
 * Builds and maintains the Today tab's list of patient cards. On first arrival it fetches
 * appointments and daily task cards from the API into cachedCards, orders them, and copies them
 * into the bound Cards collection. Each daily task card's cell model is subscribed to
 * Card_PropertyChanged. When a card's TransitionState reaches End, the matching handler removes
 * the card marked ShouldRemove. Some handlers then refresh Cards in place, while others navigate
 * to a new HomePage and hand it the same cachedCards list under "homeCards", which that instance
 * rebuilds from instead of fetching.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using InspirePhone.ViewCellModels;
using System.Linq;
using Prism.Services;
using System.Collections.ObjectModel;
using InspireShared.Models;
using InspireData.Home;
using InspirePhone.Interfaces;
using Prism.Mvvm;
using InspirePhone.Helpers;
using Xamarin.Forms;
using Prism.Navigation;
using InspirePhone.Controls;
using InspirePhone.Behaviors;
using InspireShared.SimsModels;
using System;
using InspireShared.CentaurModels;

namespace InspirePhone.ViewModels
{
    public class HomeViewModel : TabbedBaseViewModel, Interfaces.INavBarAware
    {
        readonly IPageDialogService _dialogService;
        readonly ILocalDbService _localDbService;

        ObservableCollection<HomeCard> cards;
        /// <summary>
        /// Working list that loading and the card handlers edit before it is shown; it is also the
        /// list object passed to the next HomePage as "homeCards".
        /// </summary>
        List<HomeCard> cachedCards = new List<HomeCard>();

        public bool ShowBackButton =>  false;
        private readonly DailyTaskModelBuilder dailyTaskModelBuilder;

        public HomeViewModel(
            INavigationService navigationService,
            IPageDialogService dialogService,
            IApiService apiService,
            ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;

            Title = "Today";
            SideDrawerOpen = false;
            IsBusy = false;
            SelectedTab = TabBar.Tab.Today;

            Cards = new ObservableCollection<HomeCard>();
            cachedCards = new List<HomeCard>();

            // Shared by card creation, the completed-card conversion in the load and in the tip
            // handler.
            this.dailyTaskModelBuilder = new DailyTaskModelBuilder(_navigationService, _localDbService, _apiService);
        }

        public ObservableCollection<HomeCard> Cards
        {
            get => cards;
            set => SetProperty(ref cards, value);
        }

        /// <summary>
        /// Chooses how to fill the page. Users who are not valid go to the login page, and a return
        /// from the About page keeps the current cards. A "homeCards" parameter means another
        /// HomePage handed over its list; otherwise the cards are loaded from the API.
        /// </summary>
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (SessionHelper.IsValidUser)
            {
                //check if navigating back to page from about page 
                if (parameters["navigatedFromAbout"] is null)
                {
                    if (parameters["homeCards"] == null)
                    {
                        IsBusy = true;
                        await TaskUtilities.FireSafeAsync(GetCards(), this);
                        IsBusy = false;
                        // Runs after the load so the card marked for removal is already in Cards
                        // before its slide starts.
                        await SlideCompletedCard();
                    }
                    else
                    {
                        IsBusy = true;
                        await BuildCardList(parameters["homeCards"]);
                        IsBusy = false;
                    }
                }
            }
            else
            {
                // The path starts with "/", so Prism resets the navigation stack to the login
                // page.
                await _navigationService.NavigateAsync("/NavigationPage/LoggedInPage");
            }
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // The cards go on to the next home page, which handles their changes from now on
            if (parameters["homeCards"] != null)
            {
                // Only handover navigations detach handlers; the receiving page's
                // BuildCardList(object) attaches them again, so the cell models report to the new
                // page instead of this one. Removing a handler that was never attached leaves a
                // .NET event unchanged.
                cachedCards.Where(x => x.Context is DailyTaskCellModel).ToList().ForEach(x => ((DailyTaskCellModel)x.Context).PropertyChanged -= Card_PropertyChanged);
            }
        }

        /// <summary>
        /// Reacts only to TransitionState changes and reads the new value from the sender by
        /// reflection, so a sender must expose a TransitionState property of that enum type. Only
        /// the End state triggers work; the sender's concrete type picks the handler, and other
        /// types are ignored.
        /// </summary>
        void Card_PropertyChanged(object context, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TransitionState")
            {
                if ((TransitionViewBehavior.TransitionState)context.GetType().GetProperty(e.PropertyName).GetValue(context) == TransitionViewBehavior.TransitionState.End)
                {
                    // The handlers remove cards through RemoveCard, which takes the first card
                    // marked ShouldRemove in cachedCards, so that flag rather than the sender
                    // decides which card goes.
                    switch (context)
                    {
                        case ActionTodayCellModel actionContext :
                            HandleActionCardCompleted(actionContext);
                            break;
                        case SliderCellModel sliderContext:
                            HandleSliderCardCompleted(sliderContext);
                            break;
                        case ChallengeTipCellModel tipContext:
                            HandleTipCardCompleted(tipContext);
                            break; 
                        case SmallStepReminderCellModel smallStepReminderContext:
                            HandleSmallStepReminderCardCompleted(smallStepReminderContext);
                            break;
                    }
                    
                }
            }
        }

        /// <summary>
        /// The calendar card is added first and the daily task cards are appended after it.
        /// GetDailyTaskCards may then insert completed or all-done cards ahead of both before
        /// BuildCardList copies the result.
        /// </summary>
        private async Task GetCards()
        {
            // Both lists are cleared so a reload does not duplicate cards.
            Cards.Clear();
            cachedCards.Clear();

            await GetCalendarCard();
            await GetDailyTaskCards();

            BuildCardList();
        }

        async Task GetCalendarCard()
        {
            CalendarReminderCellModel cellModel = new CalendarReminderCellModel(_navigationService, _apiService, _localDbService);
            // Appointments are requested for the current CaseId; a null or empty reply leaves out
            // the calendar card.
            List<CentaurAppointment> appointments = await JsonToObject<List<CentaurAppointment>>.GetAsync(_apiService, $"centaur/AllAppointmentsByPatient?caseId={CaseId}");

            if(appointments != null && appointments.Count > 0)
            {
                cellModel.GetAppointments(appointments);
                HomeCard card = new HomeCard()
                {
                    Context = cellModel,
                    Type = HomeCard.CellType.CalendarReminder,
                };

                cachedCards.Add(card);
            }
        }

        /// <summary>
        /// Sorts each API card into a group. Completed cards become CompletedCard entries collected
        /// separately, and pending cards are subscribed and appended. The card named in
        /// SessionHelper.DailyTaskCompleted is appended marked ShouldRemove so it can slide out.
        /// Deferred (RemindMeLater) cards are not shown unless they are that named card.
        /// </summary>
        async Task GetDailyTaskCards()
        {
            string url = $"home/patient/dailyTaskCards/{CaseId}";
            List<DailyTaskCard> dailyCards = await JsonToObject<List<DailyTaskCard>>.GetAsync(_apiService, url);
            List<HomeCard> completedCardsList = new List<HomeCard>();
            // One entry per non-header card that passed the type check, true when the task is
            // completed or deferred.
            List<bool> hasCompletedTaskInSet = new List<bool>();

            foreach( DailyTaskCard dailyCard in dailyCards)
            {
                HomeCard card = GetTaskCard(dailyCard);

                // Unsupported card types are skipped entirely, so they neither show nor count
                // toward the all-done check.
                if (card.Type == HomeCard.CellType.None)
                    continue;

                if (!dailyCard.RemindMeLater)
                {
                    
                    if (dailyCard.IsCompleted)
                    {
                        CompletedCellModel completedCardCellModel = dailyTaskModelBuilder.GetCompletedCardCellModel(card.Context);
                        HomeCard completedCardToAdd = new HomeCard(HomeCard.CellType.CompletedCard, completedCardCellModel);
                        completedCardsList.Add(completedCardToAdd);
                    }
                    else if (dailyCard.CardName != SessionHelper.DailyTaskCompleted)
                    {
                        AddTransitionBehavior(card);
                        cachedCards.Add(card);
                    }
                    
                }

                // This runs whatever the card's flags are, so a completed card with this name can
                // appear both as a CompletedCard and as the removable card.
                if(dailyCard.CardName == SessionHelper.DailyTaskCompleted)
                {
                    card.ShouldRemove = true;
                    AddTransitionBehavior(card);
                    cachedCards.Add(card); 
                }

                if (dailyCard.CardName != DailyTaskCardName.SetHeader.ToString())
                {
                    hasCompletedTaskInSet.Add(dailyCard.IsCompleted || dailyCard.RemindMeLater);
                }
            }

            // True when no entry is false, which includes an empty list. Example: a set header
            // plus three tasks that are completed, deferred and pending gives [true, true, false],
            // so this is false; once the pending one is done it becomes true.
            bool allTasksCompletedTodayHaveBeenAnswered = !hasCompletedTaskInSet.Any(c => { return !c; });

            if (allTasksCompletedTodayHaveBeenAnswered)
            {
                // When everything is answered, the all-done card leads the list and the collected
                // completed cards are not shown.
                await GetAllDoneCard();
            }
            else
            {
                // Otherwise completed cards go to the front, oldest DateCompleted first, ahead of
                // the calendar and pending cards.
                var orderedCompletedCardsList = completedCardsList.OrderBy(x => ((CompletedCellModel)x.Context).DateCompleted);
                var i = 0;
                foreach (HomeCard card in orderedCompletedCardsList)
                {
                    cachedCards.Insert(i++, card);
                }
            }
        }
        
        /// <summary>
        /// Creates the cell model for one API card through the builder's factory, fills it, then
        /// copies the card's state onto it. A None cell type yields a placeholder with a null
        /// context, which the caller skips. The factory's result is cast to DailyTaskCellModel, so
        /// every supported type must produce one or the cast throws.
        /// </summary>
        private HomeCard GetTaskCard(DailyTaskCard card)
        {
            HomeCard.CellType cellType = dailyTaskModelBuilder.GetHomeCellType(card.CardType);

            if (cellType == HomeCard.CellType.None)
            {
                return new HomeCard(HomeCard.CellType.None, null);
            }

            ICellModelFactory cellModel = dailyTaskModelBuilder.CellModelFactory(card.CardType);
            object cellModelData = dailyTaskModelBuilder.GetCellModelData(card);
            cellModel.PopulateCellModel(cellModelData);
            

            DailyTaskCellModel dailyTaskCellModel = (DailyTaskCellModel)cellModel;
            dailyTaskCellModel.IsCompleted = card.IsCompleted;
            dailyTaskCellModel.RemindMeLater = card.RemindMeLater;
            dailyTaskCellModel.DailyTaskCardName = card.CardName;
            dailyTaskCellModel.CardType = card.CardType;
            dailyTaskCellModel.SetsId = card.SetsId;
            dailyTaskCellModel.MhapItemId = card.MhapItemsId;
            // The completion date used later for ordering comes from the API's last modified date.
            dailyTaskCellModel.CompletedDate = card.LastModifiedDate;
            dailyTaskCellModel.AppointmentId = card.AppointmentId;

            return new HomeCard(cellType, cellModel);


        }

        /// <summary>
        /// Builds the all-done card and puts it at index 0 of cachedCards. The icon list is read
        /// from the local database off the calling thread. Random.Next(count) returns an index from
        /// 0 to count - 1, so the "CompleteIcon" set needs at least one entry.
        /// </summary>
        async Task GetAllDoneCard()
        {
            Random rand = new Random();
            List<string> setOfIcons = await Task.Run(() => { return _localDbService.GetSets("CompleteIcon"); });
            int indexOfRandomIcon = rand.Next(setOfIcons.Count);
            AllDoneHomeCellModel allDoneHomeCellModel = new AllDoneHomeCellModel();
            AllDoneHome allDoneHome = new AllDoneHome()
            {
                IconText = setOfIcons[indexOfRandomIcon],
                Title = "Amazing! You're all done",
                Body = "Come back tomorrow to see more."
            };

            allDoneHomeCellModel.PopulateCellModel(allDoneHome);

            var allDoneCard = new HomeCard()
            {
                Context = allDoneHomeCellModel,
                Type = HomeCard.CellType.AllDoneHome,
            };

            cachedCards.Insert(0, allDoneCard);
        }

        /// <summary>
        /// A card marked ShouldRemove switches to the transition view, which shows only part of the
        /// list; otherwise every cached card is added in order.
        /// </summary>
        private void BuildCardList()
        {
            if (cachedCards.Any(x => x.ShouldRemove))
            {
                BuildTransitionCardList();
                return;
            }

            foreach (HomeCard card in cachedCards)
            {
                Cards.Add(card);
            }
        }

        /// <summary>
        /// Receives the List&lt;HomeCard&gt; that another HomePage passed as "homeCards"; the cast
        /// keeps the same list object. Handlers are attached again to every daily task cell model,
        /// matching the detach in OnNavigatedFrom.
        /// </summary>
        private async Task BuildCardList(object homeCards)
        {
            cachedCards = (List<HomeCard>)homeCards;
            cachedCards.Where(x => x.Context is DailyTaskCellModel).ToList().ForEach(AddTransitionBehavior);
            var taskCards = cachedCards.Where(x => x.Context is DailyTaskCellModel).Select(x => (DailyTaskCellModel)x.Context).Where(x => x.DailyTaskCardName != DailyTaskCardName.SetHeader.ToString()).ToList();
            // When no task cards other than set headers remain, completed cards are dropped and
            // the all-done card goes to the front, as in the all-done case of a full load.
            if (taskCards.Count == 0)
            {
                cachedCards.RemoveAll(x => x.Type == HomeCard.CellType.CompletedCard);
                await GetAllDoneCard();
            }
            // Assigning a new collection raises one Cards change instead of one add per card.
            Cards = new ObservableCollection<HomeCard>(cachedCards);
        }

        /// <summary>
        /// Shows the removable card and everything after it, leaving out earlier entries. Example:
        /// [Completed, Calendar, Pending A, Removable, Pending B] gives removeIndex 3, so Cards
        /// gets Removable and Pending B. The index is never -1 here because the only caller checks
        /// for a ShouldRemove card first.
        /// </summary>
        private void BuildTransitionCardList()
        {

            var removeIndex = cachedCards.FindIndex(x => x.ShouldRemove);

            var i = 0;
            foreach (HomeCard card in cachedCards)
            {
                if (i++ >= removeIndex)
                {
                    this.Cards.Add(card);
                }
            }
            
        }

        /// <summary>
        /// The card's context must be a DailyTaskCellModel or the cast throws.
        /// </summary>
        private void AddTransitionBehavior(HomeCard card)
        {
            ((DailyTaskCellModel)card.Context).PropertyChanged += Card_PropertyChanged;
        }

        /// <summary>
        /// After half a second, starts the slide-out of the first displayed card marked
        /// ShouldRemove. Card_PropertyChanged acts only once that card's TransitionState is later
        /// set to End. Nothing happens when no card is marked.
        /// </summary>
        public async Task SlideCompletedCard()
        {
            var cardToSlide = Cards.Where(x => x.ShouldRemove).FirstOrDefault();
            if (cardToSlide != null)
            {
                await Task.Delay(500);
                ((DailyTaskCellModel)cardToSlide.Context).TransitionState = TransitionViewBehavior.TransitionState.Begin;

            }
        }

        /// <summary>
        /// Takes the first ShouldRemove card out of cachedCards without touching Cards, so callers
        /// must refresh or hand the list to a new page to update the view.
        /// </summary>
        private void RemoveCard()
        {

            var cardToRemove = cachedCards.Where(x => x.ShouldRemove).FirstOrDefault();
            if (cardToRemove != null)
            {
                var context = (DailyTaskCellModel)cardToRemove.Context;
                // Detaching before resetting TransitionState keeps the reset to None from reaching
                // Card_PropertyChanged.
                context.PropertyChanged -= Card_PropertyChanged;
                cachedCards.Remove(cardToRemove); 
                context.TransitionState = TransitionViewBehavior.TransitionState.None;
            }
            
            // Cleared even when no card was found, so a later load no longer treats that card name
            // as the one to slide out.
            SessionHelper.DailyTaskCompleted = "";

        }

        /// <summary>
        /// Replaces Cards with the whole cached list, so entries the transition view left out
        /// appear again.
        /// </summary>
        private void RefreshCardList()
        {
            Cards = new ObservableCollection<HomeCard>(cachedCards);

        }

        /// <summary>
        /// Marks the first small step reminder card in cachedCards and removes it. It then opens a
        /// new HomePage without animation and hands over cachedCards, so that page rebuilds from
        /// the list instead of fetching again.
        /// </summary>
        private async void HandleSmallStepReminderCardCompleted(SmallStepReminderCellModel context)
        {
            var cardToUdpate = cachedCards.Where(x => x.Type == HomeCard.CellType.SmallStepReminder).FirstOrDefault();
            NavigationParameters navParams;

            if (cardToUdpate != null)
            {
                cardToUdpate.ShouldRemove = true;
                RemoveCard();
                navParams = new NavigationParameters
                {
                    { "homeCards", cachedCards}
                };
                await _navigationService.NavigateAsync("HomePage", navParams, useModalNavigation: false, animated: false);
            }
        }
        /// <summary>
        /// A completed action card is removed and the list refreshed in place. A deferred one is
        /// found by its cell model reference, removed, and the list handed to a new HomePage. If
        /// neither flag is set, nothing changes.
        /// </summary>
        private async void HandleActionCardCompleted(ActionTodayCellModel context)
        {
            if (context.IsCompleted)
            {
                RemoveCard();
                RefreshCardList();

            } else if (context.RemindMeLater)
            {
                var cardToUpdate = cachedCards.Where(x => x.Context == context).FirstOrDefault();

                if (cardToUpdate != null)
                {

                    cardToUpdate.ShouldRemove = true;
                    RemoveCard();
                    NavigationParameters navParams = new NavigationParameters
                    {
                        { "homeCards", cachedCards}
                    };

                    await _navigationService.NavigateAsync("HomePage", navParams, useModalNavigation: false, animated: false);
                }
            }
        }

        private void HandleSliderCardCompleted(SliderCellModel context)
        {
            //Easy way of avoiding saving Slider card completed state.
            RemoveCard();
            RefreshCardList();
        }

        /// <summary>
        /// Turns the tip into a completed card placed right after the last existing completed card.
        /// It then removes the first ChallengeTip card and hands the list to a new HomePage.
        /// </summary>
        private async void HandleTipCardCompleted(ChallengeTipCellModel context)
        {
            var cardToUdpate = cachedCards.Where(x => x.Type == HomeCard.CellType.ChallengeTip).FirstOrDefault();
            NavigationParameters navParams;

            if (cardToUdpate != null)
            {
                CompletedCellModel completedModel = dailyTaskModelBuilder.GetCompletedCardCellModel(context);
                HomeCard completedCard = new HomeCard(HomeCard.CellType.CompletedCard, completedModel);

                // FindLastIndex gives -1 when there is no completed card, so the new one goes to
                // index 0; with completed cards at 0 and 1 it goes to 2.
                int indexToAdd = cachedCards.ToList().FindLastIndex(x => x.Type == HomeCard.CellType.CompletedCard);
                cachedCards.Insert(indexToAdd + 1, completedCard);

                cardToUdpate.ShouldRemove = true;
                RemoveCard();

                navParams = new NavigationParameters
                {
                    { "homeCards", cachedCards}
                };

                await _navigationService.NavigateAsync("HomePage", navParams, useModalNavigation: false, animated: false);

            }
        }
    }
}
