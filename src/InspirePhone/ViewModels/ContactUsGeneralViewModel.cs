/*
 * Loads a set of contact details from the local database each time the page is navigated to, and
 * exposes them as bindable strings along with commands that open a link or start an email.
 * OnNavigatedTo awaits GetContactDetailsFromDB, which fills the five contact properties. Their
 * setters go through SetProperty, so the bound view refreshes as each value arrives.
 */
using InspirePhone.Interfaces;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace InspirePhone.ViewModels
{
    public class ContactUsGeneralViewModel :  TabbedBaseViewModel, INavBarAware
    {
        ILocalDbService _localDbService;
        string contactFacebook;
        string contactTwitter;
        string contactPhone;
        string contactEmail;
        string contactMail;
        public bool ShowBackButton => true;
        public ContactUsGeneralViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService)
            : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            Title = "Contact Us";
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Because this handler is async void, navigation does not wait for the read; the bound
            // fields fill in once the properties are set.
            await GetContactDetailsFromDB();
        }
        public ICommand FaceBookClick => new Command<string>((url) => { Device.OpenUri(new Uri(url)); });
        public ICommand TwitterClick => new Command<string>((url) => { Device.OpenUri(new Uri(url)); });
        public ICommand EmailClick => new Command<string>((emailAddress) => { Device.OpenUri(new Uri("mailto:" + emailAddress)); });
        public string ContactFacebook
        {
            get { return contactFacebook; }
            set { SetProperty(ref contactFacebook, value); }
        }
        public string ContactTwitter
        {
            get { return contactTwitter; }
            set { SetProperty(ref contactTwitter, value); }
        }
        public string ContactPhone
        {
            get { return contactPhone; }
            set { SetProperty(ref contactPhone, value); }
        }
        public string ContactEmail
        {
            get { return contactEmail; }
            set { SetProperty(ref contactEmail, value); }
        }
        public string ContactMail
        {
            get { return contactMail; }
            set { SetProperty(ref contactMail, value); }
        }
        /// <summary>
        /// Reads the "Contacts" set on a worker thread through Task.Run, then picks entries by
        /// their App.eContacts position. The stored list must therefore keep that order and hold at
        /// least as many items as the highest index used.
        /// </summary>
        public async Task GetContactDetailsFromDB()
        {
            List<string> Sets = new List<string>();
            Sets = await Task.Run(() => _localDbService?.GetSets("Contacts"));
            ContactFacebook = Sets[(int)App.eContacts.Facebook];
            ContactTwitter = Sets[(int)App.eContacts.Twitter];
            ContactPhone = Sets[(int)App.eContacts.Call_phone];
            ContactEmail = Sets[(int)App.eContacts.Email_Address];
            ContactMail = Sets[(int)App.eContacts.Mailing_address];
        }
    }
}
