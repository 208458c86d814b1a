/*
 * Chooses which of three error messages the error page shows, based on an ErrorType passed in the
 * navigation parameters. OnNavigatingTo runs ConfigureError, which sets ShowLoginMsg,
 * ShowCustomMsg or ShowGenericMsg. For a login error it also loads the contact phone and email
 * from the local database. The page offers commands to email that address, log out to
 * LoggedInPage, or go back.
 */
using Prism.Navigation;
using System;
using System.Collections.Generic;
using InspirePhone.Interfaces;
using System.Windows.Input;
using Xamarin.Forms;
using InspirePhone.Helpers;
using Prism.Services;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace InspirePhone.ViewModels
{
    public class ErrorViewModel : BaseViewModel, INavBarAware
    {
        readonly ILocalDbService _localDbService;
        bool _showLoginMsg;
        bool _showCustomMsg;
        bool _showGenericMsg;
        string _errorDetail;
        string _errorTitle;
        string _errorButtonTitle;
        bool errorButtonIsVisible;
        string contactPhone;
        string contactEmail;
        public bool ShowBackButton => true;
        public ErrorViewModel(INavigationService navigationService, IApiService apiService, IDeviceService ds, IPageDialogService diaglogService, ILocalDbService localDbService)
            : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            
            // All three flags start false, so only the one chosen in ConfigureError becomes
            // visible.
            ShowLoginMsg = false;
            ShowCustomMsg = false;
            ShowGenericMsg = false;
        }
        public bool ShowLoginMsg { get => _showLoginMsg; set => SetProperty(ref _showLoginMsg, value); }
        public bool ShowCustomMsg { get => _showCustomMsg; set => SetProperty(ref _showCustomMsg, value); }
        public bool ShowGenericMsg { get => _showGenericMsg; set => SetProperty(ref _showGenericMsg, value); }
        public string ErrorDetail { get => _errorDetail; set => SetProperty(ref _errorDetail, value); }
        public string ErrorTitle { get => _errorTitle; set => SetProperty(ref _errorTitle, value); }
        public string ErrorButtonTitle { get => _errorButtonTitle; set => SetProperty(ref _errorButtonTitle, value); }
        public bool ErrorButtonIsVisible { get => errorButtonIsVisible; set => SetProperty(ref errorButtonIsVisible, value); }
        public string ContactPhone { get => contactPhone; set => SetProperty(ref contactPhone, value); }
        public string ContactEmail { get => contactEmail; set => SetProperty(ref contactEmail, value); }
        public Command ErrorButton { get; }
        public ICommand EmailClick =>
                new Command<string>((emailAddress) => { Device.OpenUri(new Uri("mailto:" + emailAddress)); });
        public Command LogoutTapCommand
        {
            get =>
                new Command(async () =>
                    await _navigationService.NavigateAsync("LoggedInPage", new NavigationParameters { { "logout", "true" } }));
        }
        /// <summary>
        /// Goes back with the inherited navigationParameters rather than a fresh set.
        /// </summary>
        public override ICommand NavigateBackCommand => new Command(async () => await _navigationService.GoBackAsync(navigationParameters));

        /// <summary>
        /// OnNavigatingTo sets the flags before the page shows. In the login case the database read
        /// is still awaited, so its values arrive afterwards.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            await ConfigureError(parameters);
        }
        async Task ConfigureError(INavigationParameters parameters)
        {
            if (parameters["errorType"] is ErrorType errType)
            {
                switch (errType)
                {
                    case ErrorType.LoginError:
                        ShowLoginMsg = true;
                        await GetContactInfoFromDB();
                        return;
                    case ErrorType.CustomMessage:
                        ShowCustomMsg = true;
                        return;
                    // Only the generic case changes the title, to "Go Back".
                    case ErrorType.Generic:
                        Title = "Go Back";
                        ShowGenericMsg = true;
                        return;
                }
            }
            // Reached for an ErrorType not handled above, a missing errorType key, or a value that
            // is not an ErrorType.
            Title = "Go Back";
            ShowGenericMsg = true;
        }
        /// <summary>
        /// Only the phone and email positions of the Contacts set are read. A null set leaves both
        /// properties null, while a set shorter than those indexes throws.
        /// </summary>
        public async Task GetContactInfoFromDB()
        {
            List<string> Sets = new List<string>();
            Sets = await Task.Run(() => _localDbService.GetSets("Contacts"));
            ContactPhone = Sets?[(int)App.eContacts.Call_phone];
            ContactEmail = Sets?[(int)App.eContacts.Email_Address];
        }
    }
}
