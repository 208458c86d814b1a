/*
 * Backs the team contacts screen under the More tab. On navigation it reads the stored "Contacts"
 * set from the local database and publishes six entries as bindable properties. Commands turn
 * those values into platform actions: Facebook, Twitter and Instagram links open as URIs, email
 * opens a mailto link, and the phone command dials the stored number with everything but digits
 * removed. The constructor sets SelectedTab and closes SideDrawerOpen, so the tab bar and drawer
 * start in that state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Navigation;
using Prism.Services;
using System.Windows.Input;
using Xamarin.Forms;
using InspirePhone.Interfaces;
using System.Text.RegularExpressions;
using static InspirePhone.Controls.TabBar;

namespace InspirePhone.ViewModels
{
    public class ContactsViewModel : TabbedBaseViewModel, INavBarAware
    {
        ILocalDbService _localDbService;
        string contactFacebook;
        string contactTwitter;
        string contactInstagram;
        string contactPhone;
        string contactEmail;
        string contactMail;
        public bool ShowBackButton => true;
        public ContactsViewModel(
            INavigationService navigationService,
            IPageDialogService dialogService,
            IApiService apiService,
            ILocalDbService localDbService)
            : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            Title = "Inspire team contacts";
            SideDrawerOpen = false;
            SelectedTab = Tab.More;
        }
        public ICommand FaceBookClick => new Command<string>((url) => { Device.OpenUri(new Uri(url)); });
        public ICommand TwitterClick => new Command<string>((url) => { Device.OpenUri(new Uri(url)); });
        public ICommand InstagramClick => new Command<string>((url) => { Device.OpenUri(new Uri(url)); });
        /// <summary>
        /// The command argument is ignored and the number comes from ContactPhone. Non-digits are
        /// stripped, so "(01) 234-567" becomes "tel:01234567"; a leading "+" is dropped as well.
        /// </summary>
        public ICommand PhoneClick => new Command<string>((url) => {
            string sanitizedNumber = Regex.Replace(ContactPhone, "[^0-9]", "");

            Device.OpenUri(new Uri("tel:" + sanitizedNumber)); }
        );
        public ICommand EmailClick => new Command<string>((emailAddress) => { Device.OpenUri(new Uri("mailto:" + emailAddress)); });
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Navigation does not wait for this, since the handler is async void; the properties
            // fill in when the read completes.
            await GetContactDetailsFromDB();
        }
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
        public string ContactInstagram
        {
            get { return contactInstagram; }
            set { SetProperty(ref contactInstagram, value); }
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
        /// Each entry is taken by its App.eContacts index. Because the reads are null-conditional,
        /// a null list sets every property to null instead of throwing, but a list shorter than the
        /// largest index still throws.
        /// </summary>
        public async Task GetContactDetailsFromDB()
        {
            List<string> Sets = new List<string>();
            Sets = await Task.Run(() => _localDbService.GetSets("Contacts"));
            ContactFacebook = Sets?[(int)App.eContacts.Facebook];
            ContactTwitter = Sets?[(int)App.eContacts.Twitter];
            ContactPhone = Sets?[(int)App.eContacts.Call_phone];
            ContactEmail = Sets?[(int)App.eContacts.Email_Address];
            ContactMail = Sets?[(int)App.eContacts.Mailing_address];
            ContactInstagram = Sets?[(int)App.eContacts.Instagram];
        }
    }
}
