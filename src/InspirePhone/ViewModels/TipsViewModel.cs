/*
 * Shows tip cards filtered by category. On navigation it loads the filter list and all tip cards
 * from the local database only while those collections are empty, then reselects a filter. Setting
 * SelectedFilter rebuilds Cards, the displayed subset, from AllCards, the full list. Filters must
 * be loaded before SetSelectedFilter runs, since the selection is taken from that list.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Prism.Navigation;
using Xamarin.Forms;
using Newtonsoft.Json;
using InspireShared.Models;
using InspireShared.SimsModels;

using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.ViewCellModels;

namespace InspirePhone.ViewModels
{
    public class TipsViewModel : BaseViewModel, INavBarAware
    {
        readonly ILocalDbService _localDbService;

        public bool ShowBackButton => true;

        /// <summary>
        /// Starts as the default pair (Key 0, Value null); a null Value is how SetSelectedFilter
        /// detects that nothing was chosen yet.
        /// </summary>
        KeyValuePair<int, string> selectedFilter;
        public TipsViewModel(INavigationService navigationService, IApiService apiService, ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            Title = "Tips";
            AllCards = new List<HomeCard>();
            Cards = new ObservableCollection<HomeCard>();
            Filters = new ObservableCollection<KeyValuePair<int, string>>();
            selectedFilter = new KeyValuePair<int, string>();
        }

        public List<HomeCard> AllCards { get; set; }
        public ObservableCollection<HomeCard> Cards { get; set; }
        public ObservableCollection<KeyValuePair<int, string>> Filters { get; set; }
        public KeyValuePair<int, string> SelectedFilter
        {
            get { return selectedFilter; }
            set
            {
                // FilterCards runs only when SetProperty reports a change, so assigning the same
                // pair again leaves Cards as it is.
                if (SetProperty(ref selectedFilter, value))
                {
                    FilterCards();
                }
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The count checks stop the lists reloading when the user returns to the page, but a
            // set that yields no rows is fetched again on every visit.
            if (Filters.Count == 0)
            {
                await GetFilters();
            }

            if (AllCards.Count == 0)
            {
                await GetCards();
            }

            SetSelectedFilter();
        }
        async Task GetCards()
        {
            AllCards.Clear();

            var sets = await Task.Run(() => _localDbService.GetSetsByName("ChallengeTip"));
            foreach (var tip in sets)
            {
                // Each set's Title holds a JSON ChallengeTip; only its Title and Body are kept,
                // with a fixed icon, the TipColor resource as icon colour, and the link hidden.
                var challengeTip = JsonConvert.DeserializeObject<ChallengeTip>(tip.Title);

                ChallengeTip tipCard = new ChallengeTip
                {
                    IconText = "card_tip.svg",
                    IconColor = CardHelper.ColorToHex((Color)Application.Current.Resources["TipColor"]),
                    Title = challengeTip.Title,
                    Body = challengeTip.Body,
                    LinkText = "",
                    LinkAction = "",
                    LinkVisible = false
                };
                

                var tipModel = new ChallengeTipCellModel(_navigationService, _localDbService, _apiService);
                tipModel.PopulateCellModel(tipCard);
                
                // The tip's parent set IDs become the card's categories, which FilterCards
                // compares with the filter Key.
                var tipCategoryIds = _localDbService.GetSetParents(tip.ID);
                var homeCard = new HomeCard(HomeCard.CellType.ChallengeTip, tipModel, tipCategoryIds);

                AllCards.Add(homeCard);            
            }
        }
        async Task GetFilters()
        {
            Filters.Clear();

            var filters = await Task.Run(() => _localDbService.GetKeyValuePairBySetName("TipFilters"));
            foreach (var filter in filters)
            {
                Filters.Add(filter);
            }
        }
        /// <summary>
        /// On the first visit this picks the first filter; later it finds the filter with the same
        /// Value in the current list, and falls back to the default pair if none matches.
        /// </summary>
        void SetSelectedFilter()
        {
            if (SelectedFilter.Value == null)
            {
                SelectedFilter = Filters.FirstOrDefault();
            }
            else
            {
                SelectedFilter = Filters.Where(x => x.Value == SelectedFilter.Value).FirstOrDefault();
            }
        }
        void FilterCards()
        {
            Cards.Clear();
            
            // A card is shown if any of its categories equals the filter Key, or every card is
            // shown when the filter Value is "All".
            foreach (var card in AllCards.Where(x => x.Categories.Any(val => val == SelectedFilter.Key) || SelectedFilter.Value == "All"))
            {
                Cards.Add(card);
            }
        }
    }
}
