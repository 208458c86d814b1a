/*
 * Lists a case's custom mood items fetched from the API and lets the user edit or delete the
 * selected one. OnNavigatedTo stores the sending page in navFrom, and GetCustomItems uses that
 * value to choose between "Bothers" and "SmallStep" items. Edit forwards the item to
 * BothersAddPage, and delete opens DeletePopupPage as a popup. Every outgoing path carries
 * MoodFlowData under App.MoodFlowParamKey, so the mood flow state travels with the user.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.CentaurModels;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using InspirePhone.Views;
using System.Collections.ObjectModel;

namespace InspirePhone.ViewModels
{
    public class EditCustomMoodViewModel : MoodFlowViewModel, INavBarAware
    {
        readonly ILocalDbService _localDbService;
        readonly INavigationService internalNavigationService;
        ObservableCollection<CentaurConditions> customMoods;
        CentaurConditions selectedCustomMood;
        bool sideDrawerOpen;
        NavigationParameters popupNavParams;
        /// <summary>
        /// Name of the page that opened this one; it decides which item type is loaded and is
        /// passed on, so later pages know where the flow began.
        /// </summary>
        string navFrom;
        public bool ShowBackButton => true;
        public EditCustomMoodViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService)
            : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            internalNavigationService = navigationService;

            Title = "Edit/Delete Custom Items";
            CustomMoods = new ObservableCollection<CentaurConditions>();
        }
        public ObservableCollection<CentaurConditions> CustomMoods { get => customMoods; set => SetProperty(ref customMoods, value); }
        public CentaurConditions SelectedCustomMood { get => selectedCustomMood; set => SetProperty(ref selectedCustomMood, value); }
        public bool SideDrawerOpen { get => sideDrawerOpen; set => SetProperty(ref sideDrawerOpen, value); }
        public NavigationParameters PopupNavParams { get => popupNavParams; set => SetProperty(ref popupNavParams, value); }
        public override ICommand NavigateBackCommand => new Command(async () => await BackButtonTapped());
        public ICommand EditCommand => new Command(async () => await EditButtonTapped());
        public ICommand DeleteCommand => new Command(async () => await DeleteButtonTapped());
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            navFrom = parameters["navigatedFrom"]?.ToString();
            // Reset on every arrival, so a drawer left open elsewhere starts closed here.
            SideDrawerOpen = false;

            await TaskUtilities.FireSafeAsync(GetCustomItems(), this, parameters, ErrorType.Generic);
        }
        async Task BackButtonTapped()
        {
            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData },
                { "navigatedFrom", "EditCustomMoodPage" }
            };

            await _navigationService.GoBackAsync(navParams);
        }
        async Task EditButtonTapped()
        {
            // SelectedCustomMood must be set before this command runs.
            var id = SelectedCustomMood.ConditionId;
            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData },
                { "customType", SelectedCustomMood.MoodType },
                { "text", SelectedCustomMood.Text },
                { "navigatedFrom", navFrom }
            };

            // The id travels in the query string. navFrom is forwarded instead of this page's
            // name, so the add page sees the original starting page.
            await _navigationService.NavigateAsync($"BothersAddPage?fhirId={id}", navParams);
        }
        async Task DeleteButtonTapped()
        {
            var id = SelectedCustomMood.ConditionId;
                // rootNavFrom keeps the starting page while navigatedFrom names this page; the id
                // is sent as a string.
                var navParams = new NavigationParameters
                {
                    { App.MoodFlowParamKey, MoodFlowData },
                    { "navigatedFrom", "EditCustomMoodPage" },
                    { "rootNavFrom", navFrom },
                    { "fhirId", id.ToString() },
                    { "text", SelectedCustomMood.Text }
                };

            PopupNavParams = navParams;
            // The popup is pushed through Rg.Plugins.Popup rather than Prism navigation, so the
            // services and parameters are handed straight to the page's constructor.
            await PopupNavigation.Instance.PushAsync(
                new DeletePopupPage(internalNavigationService,_apiService,_localDbService, PopupNavParams));
        }
        async Task GetCustomItems()
        {
            // Contains is case-sensitive: navFrom "BothersAddPage" gives "Bothers", and any other
            // value gives "SmallStep". navFrom must be non-null here.
            var navType = navFrom.Contains("Bothers") ? "Bothers" : "SmallStep";
            // maxRows is sent empty. Items without an Id are dropped, and each remaining item is
            // mapped to a CentaurConditions built from its type, text and id.
            var result = (await JsonToObject<List<CentaurCondition>>.GetAsync(_apiService, $"centaur/ConditionByCaseId?caseId={CaseId}&type={navType}&maxRows="))
                            .Where(x => x.Id != null)
                            .Select(x => new CentaurConditions(x.Type, x.Text, x.Id));

            // A new collection replaces the old one, so the setter's change notification rebinds
            // the list.
            CustomMoods = new ObservableCollection<CentaurConditions>(result);
        }
    }
}
