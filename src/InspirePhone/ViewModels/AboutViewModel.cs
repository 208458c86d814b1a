/*
 * Backs the About tab page. On each navigation it fills fixed labels, the app name and the
 * installed version, then builds privacy-policy and terms-of-use links from the first stored
 * production URL. TapCommand receives a URL string from the view and opens it with the device's
 * handler.
 */
using System;
using Prism.Navigation;
using Xamarin.Forms;
using System.Windows.Input;
using InspirePhone.Helpers;
using Xamarin.Essentials;
using Prism.Services;
using Microsoft.AppCenter.Analytics;
using Prism.DryIoc;
using InspireShared.SimsModels;
using InspirePhone.Controls;
using InspirePhone.Interfaces;
using InspireShared.Models;


namespace InspirePhone.ViewModels
{
    class AboutViewModel : TabbedBaseViewModel, INavBarAware
    {
        private readonly ILocalDbService _localDbService;
        private readonly IPageDialogService _dialogService;
        #region Backing fields

        private string privacyPolicy;
        private string tapPrivacyPolicy;
        private string tapTermsOfUse;
        private string termsOfUse;
        private string appName;
        private string version;

        #endregion

        /// <summary>
        /// Constant true, returned for the INavBarAware contract.
        /// </summary>
        public bool ShowBackButton => true;

        public AboutViewModel(
            INavigationService navigationService,
            IPageDialogService dialogService,
            IApiService apiService,
            ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            _dialogService = dialogService;
            SelectedTab = TabBar.Tab.More;
            // IsBusy starts false so that the first OnNavigatedTo does not return early.
            IsBusy = false;
            Title = "About";
        }

        #region Public Properties
        /// <summary>
        /// The view passes the link string as the command parameter; a new Command is built each
        /// time this property is read.
        /// </summary>
        public ICommand TapCommand => new Command<string>(OpenBrowser);
        #endregion

        #region Private Methods

        private void GetURL()
        {
            GetInspireURL();
        }

        #endregion

        #region Public Properties
        public string PrivacyPolicy
        {
            get => privacyPolicy;
            set => SetProperty(ref privacyPolicy, value);
        }

        public string TapPrivacyPolicy
        {
            get => tapPrivacyPolicy;
            set => SetProperty(ref tapPrivacyPolicy, value);
        }

        public string TapTermsOfUse
        {
            get => tapTermsOfUse;
            set => SetProperty(ref tapTermsOfUse, value);
        }

        public string TermsOfUse
        {
            get => termsOfUse;
            set => SetProperty(ref termsOfUse, value);
        }

        public string AppName
        {
            get => appName;
            set => SetProperty(ref appName, value);
        }

        public string Version
        {
            get => version;
            set => SetProperty(ref version, value);
        }


        public string InspireURL { get; set; }

        #endregion

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // While the page is marked busy, a repeat navigation leaves the labels and links
            // unchanged.
            if (IsBusy)
            {
                return;
            }

            PrivacyPolicy = "Privacy policy";
            TermsOfUse = "Terms of use";
            AppName = "Inspire";
            // Prefixes the app version string reported by Xamarin.Essentials.
            Version = "Version " + AppInfo.VersionString;

            GetURL();

        }

        private void OpenBrowser(string url)
        {
            // url must be an absolute URI: the Uri constructor throws on relative or malformed
            // strings and throws ArgumentNullException on null.
            var uri = new Uri(url);
            Device.OpenUri(uri);
        }

        private void GetInspireURL()
        {
            // Only the first entry of the ProductionUrl set is used. The document links are that
            // base followed by fixed paths, so a base that ends in '/' gives a doubled slash.
            var productionUrls = _localDbService?.GetSets("ProductionUrl");

            //ugly but need it
            InspireURL = productionUrls[0];
            TapPrivacyPolicy = InspireURL + "/documents/PrivacyPolicy.pdf";
            TapTermsOfUse = InspireURL + "/documents/TermsOfUse.pdf";
        }

    }
}
