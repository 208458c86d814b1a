/*
 * Builds the Mood tab's card feed. The first time the page is shown with no cards, four loads run
 * concurrently into a private cache list: a bar-chart card, one card per planned small-step goal,
 * the mood slider card, and a card for a completed goal when the incoming mood-flow cache carries
 * one. The cache is then sorted by SortOrder and copied into the bound Cards collection. A
 * completed card is first shown only with the cards from its position onward and is animated away.
 * When its transition ends, Cards is rebuilt from the cache without it.
 */
using System.Threading.Tasks;
using InspirePhone.Behaviors;
using InspirePhone.Helpers;
using static InspirePhone.Services.ApiService;
using InspirePhone.ViewCellModels;
using InspireShared.CentaurModels;
using InspireShared.SimsModels;
using Prism.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Hl7.Fhir.Model;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.Models;
using Task = System.Threading.Tasks.Task;

namespace InspirePhone.ViewModels
{
    public class MoodViewModel : MoodFlowTabbedViewModel, INavBarAware
    {
        private readonly ILocalDbService _localDbService;
        private ObservableCollection<HomeCard> cards;

        /// <summary>
        /// Holds every card gathered by GetCards, sorted by SortOrder; Cards may show only part of
        /// it while a completed card is sliding away.
        /// </summary>
        private List<HomeCard> cachedCards;
        public bool ShowBackButton  => false;

        public MoodViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) :
            base(navigationService, apiService)
        {
            _localDbService = localDbService;
            SelectedTab = Controls.TabBar.Tab.Mood;
            Title = "Mood";
            Cards = new ObservableCollection<HomeCard>();
            cachedCards = new List<HomeCard>();
        }

        public ObservableCollection<HomeCard> Cards
        {
            get => cards;
            set => SetProperty(ref cards, value);
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Cards are loaded only while the collection is empty, so returning to the tab keeps
            // the feed already built.
            if (Cards.Count == 0)
            {
                IsBusy = true;
                await TaskUtilities.FireSafeAsync(GetCards(), this, null, ErrorType.Generic);
                IsBusy = false;
                // This runs after the cards are in Cards, because it looks up the removable card
                // there.
                SlideCompletedCard();
            }
        }


        private void Card_PropertyChanged(object context, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TransitionViewBehavior.TransitionState))
            {
                // The handler reads the property named in the event from the sender by reflection,
                // so it works with any context that exposes a TransitionState property.
                var state = (TransitionViewBehavior.TransitionState)context.GetType().GetProperty(e.PropertyName)
                    .GetValue(context);
                if (state == TransitionViewBehavior.TransitionState.End)
                {
                    RemoveCard();
                }
            }
        }

        #region Get Data

        private async Task GetCards()
        {
            // Both lists are cleared before the concurrent loads add to the cache, so a reload
            // does not duplicate cards.
            Cards.Clear();
            cachedCards.Clear();
            await Task.WhenAll(new[]
            {
                GetBarChartCard(),
                GetPendingSmallStepCards(),
                GetSliderCard(),
                GetCompletedCard()
            });

            BuildCardList();
        }

        private async Task GetBarChartCard()
        {
            var viewCell = new BarChartCellModel(_navigationService, _apiService, _localDbService);
            await viewCell.PopulateChart();

            var card = new HomeCard()
            {
                Context = viewCell,
                Type = HomeCard.CellType.BarChart,
                SortOrder = 0
            };
            cachedCards.Add(card);
        }

        private async Task GetPendingSmallStepCards()
        {
            // Only goals in the Planned state are requested; a null response adds no cards.
            var url = $"centaur/GoalByCaseID?caseId={CaseId}&status={Goal.GoalLifecycleStatus.Planned}";
            List<CentaurGoal> goals =
                await JsonToObject<List<CentaurGoal>>.GetAsync(_apiService, url);

            if (goals == null) return;

            // Pending steps take sort orders 1, 2, 3 and so on, which places them after the chart
            // at 0 and before the slider at 9999.
            int i = 1;
            foreach (CentaurGoal item in goals)
            {
                cachedCards.Add(GetSmallStepCard(item, i++));
            }

        }

        private async Task GetSliderCard()
        {
            var mhapItem = await Task.Run(() => _localDbService.GetMhapItemByTitle("Mood"));
            var sliders = await Task.Run(() => _localDbService.GetSets("SliderRangeText"));

            // MoodEntryPage is set to MoodPage, so a mood flow started from this card ends back on
            // this page.
            MoodSlider item = new MoodSlider()
            {
                Title = mhapItem.Body,
                SliderLeftText = sliders.FirstOrDefault(),
                SliderRightText = sliders.LastOrDefault(),
                LinkText = mhapItem.Button1Text,
                MoodEntryPage = "MoodPage"
            };

            var viewCell = new SliderCellModel(_navigationService, _localDbService, _apiService);
            viewCell.PopulateCellModel(item);

            // Sort order 9999 places the slider last unless another card also has a sort order of
            // 9999 or more.
            HomeCard card = new HomeCard()
            {
                Context = viewCell,
                Type = HomeCard.CellType.Slider,
                SortOrder = 9999
            };
            cachedCards?.Add(card);
        }

        private async Task GetCompletedCard()
        {
            // A card is added only for a goal that the cache marks Completed and whose note is not
            // the text Do this now. The card is flagged for removal, and its cell model is watched
            // for the end of its transition.
            if (MoodFlowData?.Goal?.Status == Goal.GoalLifecycleStatus.Completed && MoodFlowData?.Goal?.Note != "Do this now")
            {
                // Its sort order is the SmallStepCardIndex stored in the cache, or 0 when no index
                // is stored.
                var card = await Task.Run(() => GetSmallStepCard(MoodFlowData?.Goal, MoodFlowData?.SmallStepCardIndex ?? 0));
                card.ShouldRemove = true;
                AddTransitionBehavior(card);
                cachedCards.Add(card);
            }
        }

        #endregion Get Data

        #region Build Cards

        /// <summary>
        /// Get the small step card
        /// </summary>
        private HomeCard GetSmallStepCard(CentaurGoal goal, int sortOrder)
        {
            // Icon, link text and link action are the same for every small-step card, and
            // CardIndex mirrors the sort order.
            var card = new SmallStep()
            {
                IconColor = "#19bb82",
                IconText = "card_mood.svg",
                Title = goal.Title,
                Body = goal.Description,
                LinkText = "I did it",
                LinkAction = "SmallStepResultPage",
                CardIndex = sortOrder
            };

            SmallStepCellModel model = new SmallStepCellModel(_navigationService, _localDbService, _apiService);
            model.PopulateCellModel(card, goal);

            var homeCard = new HomeCard()
            {
                Context = model,
                Type = HomeCard.CellType.SmallStep,
                SortOrder = sortOrder
            };

            return homeCard;
        }

        /// <summary>
        /// Add cards to the view. 
        /// If there's no removable card then add all cards.
        /// If there is a removable card in the list, add all cards to the one that needs to be slid away.
        /// </summary>
        private void BuildCardList()
        {
            // OrderBy is stable, so cards with equal sort orders keep the order in which the
            // concurrent loads added them.
            cachedCards = cachedCards.OrderBy(x => x.SortOrder).ToList();
           
            if (cachedCards.Any(x => x.ShouldRemove))
            {
                BuildTransitionCardList();
            }
            else
            {
                foreach (var card in cachedCards)
                {
                    Cards.Add(card);
                }
            }
        }

        private void BuildTransitionCardList()
        {
            var removableCard = cachedCards.Where(x => x.ShouldRemove).FirstOrDefault();
            foreach (var card in cachedCards)
            {
                // Cards before the removable one stay hidden until it is removed. For example,
                // with the chart at 0, pending steps at 1 and 2, the completed card at 3 and the
                // slider at 9999, only 3 and 9999 are shown at first.
                if (card.SortOrder >= removableCard?.SortOrder)
                {
                    Cards.Add(card);
                }
            }
        }

        #endregion Build Cards

        #region Card animation

        private void AddTransitionBehavior(HomeCard card)
        {
            var context = (card.Context as SmallStepCellModel);
            // This subscription lets Card_PropertyChanged call RemoveCard when this card's
            // transition reaches End; RemoveCard detaches the handler again.
            context.PropertyChanged += Card_PropertyChanged;
        }

        public void SlideCompletedCard()
        {
            var card = Cards.Where(x => x.ShouldRemove).FirstOrDefault();
            if (card != null)
            {
                var model = (card.Context as SmallStepCellModel);
                // Setting Begin starts the transition. When the state later becomes End,
                // Card_PropertyChanged removes the card.
                model.TransitionState = TransitionViewBehavior.TransitionState.Begin;
            }
        }

        private void RemoveCard()
        {
            var removeCard = cachedCards.Where(x => x.ShouldRemove).FirstOrDefault();
            if (removeCard != null)
            {
                var model = (removeCard.Context as DailyTaskCellModel);
                model.PropertyChanged -= Card_PropertyChanged;
                cachedCards.Remove(removeCard);
                // A new collection built from the whole cache replaces Cards, so the cards hidden
                // by BuildTransitionCardList appear; in the example above, that gives 0, 1, 2 and
                // 9999.
                Cards = new ObservableCollection<HomeCard>(cachedCards);
            }

            // Clearing the goal keeps GetCompletedCard from adding the same completed card again
            // on a later reload.
            MoodFlowData.Goal = null;
        }

        #endregion Card animation
    }
}
