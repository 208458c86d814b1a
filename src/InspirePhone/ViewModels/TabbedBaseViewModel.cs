/*
 * Base view model for tabbed pages: it holds the side drawer state and the selected tab for
 * binding, and exposes commands that open the appointment, mood, test and calendar pages. Each
 * command getter returns a new Command on every read.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Prism.Navigation;
using static InspirePhone.Controls.TabBar;
using InspirePhone.Interfaces;

namespace InspirePhone.ViewModels
{
    public class TabbedBaseViewModel : BaseViewModel, ITabBarAware
    {
        private bool sideDrawerOpen;
        public TabbedBaseViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            
        }

        public bool SideDrawerOpen
        {
            get { return sideDrawerOpen; }
            set { SetProperty(ref sideDrawerOpen, value); }
        }

        /// <summary>
        /// Backing field for the tab bar's current Tab, exposed to the view through SelectedTab.
        /// </summary>
        private Tab selectedTab;
        public Tab SelectedTab
        {
            get { return selectedTab; }
            set { SetProperty(ref selectedTab, value); }
        }

        public ICommand AppointmentAddCommand
        {
            get
            {
                return new Command(async () =>
                {

                    await _navigationService.NavigateAsync("AppointmentDetailPage");
                    return;
                });
            }
        }

        public ICommand MoodAddCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The current navigation path is captured before navigating, so the parameter
                    // records the stack the slider page was opened from.
                    var navParams = new NavigationParameters { { "MoodEntryPage", _navigationService.GetNavigationUriPath() } };
                    await _navigationService.NavigateAsync("MoodSliderPage", navParams);
                    return;
                });
            }
        }

        public ICommand TestAddCommand
        {
            get
            {
                return new Command(async () =>
                {

                    await _navigationService.NavigateAsync("TestEntryPage");
                    return;
                });
            }
        }

        public ICommand GotoCalendarCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _navigationService.NavigateAsync("CalendarPage");
                    return;
                });
            }
        }
    }
}
