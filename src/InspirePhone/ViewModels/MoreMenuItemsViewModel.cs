/*
 * Shows the More tab's list of menu entries and navigates to whichever entry is tapped. Entries
 * come from the more-menu service, and OnNavigatedTo fetches them only while the collection is
 * empty, so coming back to the tab reuses the list already loaded. Selecting an entry through
 * SelectedMoreMenuItem pushes that entry's LinkTo page, passing the entry and a showNavBar flag.
 * The logout command navigates to LoggedInPage with a logout parameter.
 */
using System.Threading.Tasks;
using static InspirePhone.Controls.TabBar;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class MoreMenuItemsViewModel : TabbedBaseViewModel, INavBarAware
    {
        #region -- Private Fields -- 
        private readonly IMoreMenuItemsService _moreMenuItemsService;
        private MoreMenuItem selectedMoreMenuItem;
        #endregion

        #region -- Public Properties --

        public bool ShowBackButton => false;

        public System.Collections.ObjectModel.ObservableCollection<MoreMenuItem> MoreMenuItems { get; set; }

        public MoreMenuItem SelectedMoreMenuItem
        {
            get => selectedMoreMenuItem;
            set
            {
                SetProperty(ref selectedMoreMenuItem, value);
                if (selectedMoreMenuItem == null)
                    return;

                // MoreMenuItemSelected reads the field before its first await, so it has to run
                // before the field is cleared. Clearing it without a change notification means a
                // second tap on the same item still differs from the stored value and navigates
                // again.
                MoreMenuItemSelected();
                selectedMoreMenuItem = null;
            }
        }

        public Command LogoutTapCommand => new Command(async () => await LogoutButtonTapped());
        #endregion

        #region -- Overrides --

        public MoreMenuItemsViewModel(INavigationService navigationService, IApiService apiService, IMoreMenuItemsService moreMenuItemService) : base(navigationService, apiService)
        {
            _moreMenuItemsService = moreMenuItemService;
            Title = "More";
            SideDrawerOpen = false;
            SelectedTab = Tab.More;
            MoreMenuItems = new System.Collections.ObjectModel.ObservableCollection<MoreMenuItem>();
            // Stays true from construction until the first OnNavigatedTo has finished loading.
            IsBusy = true;
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            IsBusy = true;
            if (MoreMenuItems.Count == 0)
                await GetMoreMenuItems();
            IsBusy = false;
        }
        #endregion

        #region -- Private Helpers --

        private async void MoreMenuItemSelected()
        {
            var param = new NavigationParameters();
            param.Add("moremenuitem", selectedMoreMenuItem);
            // The onboarding view model reads this key to decide whether to show its nav bar.
            param.Add("showNavBar", true);
            await _navigationService.NavigateAsync(selectedMoreMenuItem.LinkTo, param);
        }

        private async Task LogoutButtonTapped()
        {
            var navigationParams = new NavigationParameters { { "logout", "true" } };
            await _navigationService.NavigateAsync("LoggedInPage", navigationParams);
        }
        private async Task GetMoreMenuItems()
        {
            // Clearing first keeps a repeated load from adding duplicate entries.
            MoreMenuItems.Clear();
            foreach (var item in await _moreMenuItemsService.GetMoreMenuItemsAsync())
            {
                MoreMenuItems.Add(item);
            }
        }
        #endregion
    }
}
