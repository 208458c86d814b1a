/*
 * Offers a logout command that navigates to LoggedInPage inside a NavigationPage with logout=1.
 * The leading slash makes this absolute Prism navigation, which replaces the page stack.
 */
using System;
using Xamarin.Forms;
using Prism.Mvvm;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class ControlScreenViewModel
    {
        public readonly INavigationService navService;
        public ControlScreenViewModel(INavigationService navigationService)
        {
            navService = navigationService;
        }
        public Command LogoutTapCommand => new Command(async () =>
            await navService.NavigateAsync("/NavigationPage/LoggedInPage?logout=1"));
    }
}
