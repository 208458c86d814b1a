/*
 * Base view model that every page in this document inherits. It holds the navigation and API
 * services, shared display properties and a busy flag with its mirrored inverse. On each
 * navigation it stores the incoming parameters for subclasses and posts a usage-tracking record
 * without awaiting it. Before navigation completes it sends users who are not valid to
 * LoggedInPage. Errors are posted to the error-log endpoint, and then the user is sent to
 * ErrorPage.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspireShared.SimsModels;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using DeviceInfo = Xamarin.Essentials.DeviceInfo;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class BaseViewModel : BindableBase, INavigationAware, IErrorHandler
    {
        protected readonly INavigationService _navigationService;
        protected readonly IApiService _apiService;
        readonly INavigationService localNavigationService;

        public DelegateCommand<string> NavigateCommand { get; }
        /// <summary>
        /// Starts from the app-wide case id, so every new view model sees the last accepted value.
        /// </summary>
        string _caseId = App.CaseId;
        string _title = string.Empty;
        string _subtitle = string.Empty;
        string _icon = string.Empty;
        bool _isBusy;
        bool _isNotBusy = true;
        bool _canLoadMore = true;
        string _header = string.Empty;
        string _footer = string.Empty;

        protected INavigationParameters navigationParameters;

        readonly string userTrackingEndpoint;
        readonly string errorLogEndpoint;

        public BaseViewModel(INavigationService navigationService, IApiService apiService)
        {
            _navigationService = navigationService;
            _apiService = apiService;

            localNavigationService = navigationService;
            NavigateCommand = new DelegateCommand<string>(Navigate);

            userTrackingEndpoint = "/user/usageTracking";
            errorLogEndpoint = "/phone/errorLog";
        }

        public string CaseId
        {
            get { return _caseId; }
            set
            {
                int caseNumber;
                // Values that do not parse as an integer are ignored entirely. An accepted value
                // is also written to App.CaseId, so later view models start with it.
                if (int.TryParse(value, out caseNumber))
                {
                    SetProperty(ref _caseId, value);
                    App.CaseId = value;
                }                
            }
        }
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        public string Subtitle
        {
            get { return _subtitle; }
            set { SetProperty(ref _subtitle, value); }
        }
        public string Icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value); }
        }
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (SetProperty(ref _isBusy, value))
                {
                    // IsBusy and IsNotBusy set each other. The loop stops because SetProperty
                    // returns false once the partner already holds the matching value.
                    IsNotBusy = !_isBusy;
                }
            }
        }
        public bool IsNotBusy
        {
            get { return _isNotBusy; }
            set
            {
                if (SetProperty(ref _isNotBusy, value))
                {
                    IsBusy = !_isNotBusy;
                }
            }
        }
        public bool CanLoadMore
        {
            get { return _canLoadMore; }
            set { SetProperty(ref _canLoadMore, value); }
        }
        public string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }
        public string Footer
        {
            get { return _footer; }
            set { SetProperty(ref _footer, value); }
        }

        public virtual ICommand NavigateBackCommand =>
           new Command(async () => await _navigationService.GoBackAsync());

        private async void Navigate(string name)
        {
            await _navigationService.NavigateAsync(name);
        }

        protected void ExceptionRedirect(string message)
        {
            var navParams = new NavigationParameters { { "message", message } };
            // Passes true as the third argument, requesting modal navigation to ErrorPage with the
            // message under "message".
            _navigationService.NavigateAsync("ErrorPage", navParams, true);
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
            // Kept for subclasses, which pass these parameters to FireSafeAsync when their
            // commands fail.
            navigationParameters = parameters;
            LogUsageTracking().FireAndForgetSafeAsync(this);
        }

        public virtual void OnNavigatingTo(INavigationParameters parameters)
        {
            // Runs before the page is shown; the redirect is started but not awaited.
            if (!Helpers.SessionHelper.IsValidUser)
            {
                _navigationService.NavigateAsync("LoggedInPage");
            }
        }

        private async Task LogUsageTracking()
        {
            var usageTracking = new UsageTracking
            {
                Path = _navigationService.GetNavigationUriPath(),
                Source = UsageTrackingSource.MobilePhoneApp.ToString(),
                CaseId = CaseId
            };

            await _apiService.PostAsync(userTrackingEndpoint, JsonConvert.SerializeObject(usageTracking));
        }

        private async Task LogError(Exception ex)
        {
            var machineName = $"Manufacturer: {DeviceInfo.Manufacturer}, Model: {DeviceInfo.Model}, Platform: {DeviceInfo.Platform}, Version: {DeviceInfo.Version}, Idiom: {DeviceInfo.Idiom}";
            var errorLog = new ErrorLog
            {
                UserName = CaseId,
                MachineName = machineName,
                Level = "Error",
                Message = ex.Message,
                StackTrace = ex.StackTrace.Length > 500 ? ex.StackTrace.Substring(0, 500) : ex.StackTrace
            };

            await _apiService.PostAsync(errorLogEndpoint, JsonConvert.SerializeObject(errorLog));
        }

        /// <summary>
        /// Logs the error first, then navigates. A null parameter set is replaced with a new one.
        /// The stack trace, not the message, is sent to ErrorPage under "errorMsg", together with
        /// the error type.
        /// </summary>
        public virtual async Task HandleError(Exception ex, ErrorType errorType, INavigationParameters parameters = null)
        {
            await LogError(ex);

            parameters = parameters ?? new NavigationParameters();
            parameters.Add("errorMsg", ex.StackTrace);
            parameters.Add("errorType", errorType);

            await localNavigationService.NavigateAsync("ErrorPage", parameters);
        }
    }
}
