/*
 * Builds the plan screen as a list of cards that can be filtered by category. On the first
 * navigation, the filter set is read from the local database. The server's items and observations
 * for the case are then turned into cards, with categories from the local database plus a due
 * category for due items. All cards stay in AllCards, while Cards holds the subset for
 * SelectedFilter and is rebuilt whenever that filter changes. Tapping a card opens the page it
 * names and passes MhapParam so that page can come back here.
 */
using InspireShared.CentaurModels;
using InspireShared.SimsModels;
using InspirePhone.Controls;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspirePhone.ViewCellModels;
using Prism.Navigation;
using Prism.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System;

namespace InspirePhone.ViewModels
{
    internal class MhapViewModel : TabbedBaseViewModel, INavBarAware
    {
        public bool ShowBackButton => false;

        private readonly IPageDialogService _dialogService;
        private readonly ILocalDbService _localDbService;
        /// <summary>
        /// This category id is added to due cards, so a filter keyed by this value lists them.
        /// </summary>
        private readonly int IsDueCategory;


        private KeyValuePair<int, string> selectedFilter;

        public MhapViewModel(INavigationService navigationService, 
            IPageDialogService dialogService, 
            IApiService apiService, 
            ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;

            Title = "My Health Action Plan";
            SideDrawerOpen = false;
            SelectedTab = TabBar.Tab.Plan;
            IsBusy = true;
            IsDueCategory = (int)Enums.PlanType.IsDue;

            AllCards = new List<MhapCard>();
            Cards = new ObservableCollection<MhapCard>();
            Filters = new ObservableCollection<KeyValuePair<int, string>>();
        }

        public List<MhapCard> AllCards { get; set; }
        public ObservableCollection<MhapCard> Cards { get; set; }
        public ObservableCollection<KeyValuePair<int, string>> Filters { get; set; }

        public KeyValuePair<int, string> SelectedFilter
        {
            get
            {
                return this.selectedFilter;
            }
            set
            {
                // Cards are rebuilt only when the filter changes; setting a pair with an equal key
                // and name does nothing.
                if (SetProperty(ref this.selectedFilter, value))
                {
                    this.FilterCards();
                }
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            IsBusy = true;
            // Data loads once per view model, and later visits only reapply the filter. Filters
            // must load first because GetCards reads their ids.
            if (this.AllCards.Count == 0)
            {
                await GetFilters().FireSafeAsync(this, parameters);
                await GetCards().FireSafeAsync(this, parameters);
            }

            SetSelectedFilter();
            IsBusy = false;
        }

        private async Task GetCards()
        {
            var url = $"report/mhapitemsandobservations?caseId={CaseId}";
            var observations = await JsonToObject<List<CentaurObservation>>.GetAsync(_apiService, url);

            var selectableFilterIds = Filters.Select(x => x.Key).ToList();
            // FirstOrDefault gives 0 when no filter has that name, so the icon checks below then
            // test for category 0.
            var heartId = Filters.Where(x => x.Value == "Heart").Select(x => x.Key).FirstOrDefault();
            var cancerId = Filters.Where(x => x.Value == "Cancer").Select(x => x.Key).FirstOrDefault();

            foreach (var observation in observations)
            {
                var mhapItem = _localDbService.GetMhapItem(Convert.ToInt32(observation.MhapItemsId));

                var context = new MhapItemsCellModel();
                // Each item is populated from the whole observation list, not just its own
                // observation.
                context.PopulateFromMhapItem(mhapItem, observations);

                var card = new MhapCard()
                {
                    Context = context,
                    Type = MhapCard.CellType.MhapItem,
                    CardCommand = new Command<object>(async (x) => await GoToPage((string)x)),
                    Categories = _localDbService.GetMhapItemCategories(context.ID, selectableFilterIds)
                };

                if (observation.isDue)
                {
                    card.Categories.Add(this.IsDueCategory);
                }

                // Lifestyle and Mood cards get no tap command.
                if (context.ItemType == "LifeStyle")
                {
                    card.Type = MhapCard.CellType.MhapLifestyle;
                    card.CardCommand = null;
                }
                if (context.ItemType == "Mood")
                {
                    card.Type = MhapCard.CellType.None;
                    card.CardCommand = null;
                }

                context.IsHeartIconVisible = card.Categories.Contains(heartId);
                context.IsCancerIconVisible = card.Categories.Contains(cancerId);
                context.IsDueIconVisible = observation.isDue;

                AllCards.Add(card);
            }
        }

        private async Task GetFilters()
        {
            var filters = await Task.Run(() => _localDbService.GetKeyValuePairBySetName("MhapFilters"));

            foreach (var filter in filters)
            {
                this.Filters.Add(filter);
            }
        }

        private void SetSelectedFilter()
        {
            // On first load, the first filter is chosen, which runs FilterCards. On later visits,
            // the pair with the same name is looked up again, so an unchanged pair leaves Cards as
            // it is.
            if (this.SelectedFilter.Value == null)
            {
                this.SelectedFilter = this.Filters.FirstOrDefault();
            }
            else
            {
                this.SelectedFilter = this.Filters.Where(x => x.Value == this.SelectedFilter.Value).FirstOrDefault();
            }
        }

        private void FilterCards()
        {
            this.Cards.Clear();

            // A card shows when one of its categories equals the filter key; when the filter is
            // named All, every card shows. Example: filter (3, Heart) shows only cards whose
            // categories contain 3.
            foreach (var card in this.AllCards.Where(x => x.Categories.Any(val => val == this.SelectedFilter.Key) || this.SelectedFilter.Value == "All"))
            {
                this.Cards.Add(card);
            }
        }

        public async Task GoToPage(string pageName)
        {
            var navParam = new NavigationParameters();
            // LabTestViewModel reads MhapParam and navigates to MhapPage after a result is added.
            navParam.Add("MhapParam", "MhapPage");

            await _navigationService.NavigateAsync(pageName, navParam, false);
        }
    }
}
