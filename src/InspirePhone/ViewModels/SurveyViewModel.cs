/*
 * Loads the current case's survey when the page is shown and either sends the user to a completion
 * message or shows the survey link. OnNavigatedTo lets only a valid session run GetSurvey.
 * GetSurvey fetches the survey, turns its period number into a lookup name and asks the server for
 * that period's completion date. It also loads contact details and the completion URL from the
 * local database. LogoutTapCommand reads VerifyCompletedSurvey, PeriodEndDate and the contact
 * fields that GetSurvey fills, so its reminder text is complete only after GetSurvey has finished.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using InspireShared;
using InspireShared.dto;
using Prism.Navigation;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using Xamarin.Forms;
using System.Collections.Generic;

namespace InspirePhone.ViewModels
{
    public class SurveyViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the bound properties below, written through SetProperty so bound
        /// views are notified of changes.
        /// </summary>
        string surveyURL, completeSurveyURL, messageLabel;
        bool surveyURLIsVisible;

        readonly ILocalDbService _localDbService;

        public SurveyViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
        }

        private string PeriodEndDate { get; set; }
        public string SurveyURL
        {
            get { return surveyURL; }
            set { SetProperty(ref surveyURL, value); }
        }
        public string CompleteSurveyURL
        {
            get { return completeSurveyURL; }
            set { SetProperty(ref completeSurveyURL, value); }
        }
        public string MessageLabel
        {
            get { return messageLabel; }
            set { SetProperty(ref messageLabel, value); }
        }
        public bool SurveyURLIsVisible
        {
            get { return surveyURLIsVisible; }
            set { SetProperty(ref surveyURLIsVisible, value); }
        }
        /// <summary>
        /// The command parameter is appended to "mailto:" as the recipient, and a new Command is
        /// built each time the property is read.
        /// </summary>
        public ICommand EmailClick => new Command<string>((emailAddress) =>
        {
            Device.OpenUri(new Uri("mailto:" + emailAddress));
        });
        /// <summary>
        /// Holds the completion date string the server returns; null or empty means the period's
        /// survey is not done, which drives both the logout reminder and the branch taken in
        /// GetSurvey.
        /// </summary>
        private string VerifyCompletedSurvey { get; set; }
        private string contactPhone;
        public string ContactPhone
        {
            get { return contactPhone; }
            set { SetProperty(ref contactPhone, value); }
        }
        private string ContactAddress { get; set; }
        private string contactEmail;
        public string ContactEmail
        {
            get { return contactEmail; }
            set { SetProperty(ref contactEmail, value); }
        }

        public ICommand LogoutTapCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var navParams = new NavigationParameters { { "logout", "true" } };

                    // prompt user IP6 message
                    if (string.IsNullOrEmpty(VerifyCompletedSurvey))
                    {
                        // The reminder appears only while no completion date is known; its text
                        // uses PeriodEndDate and the contact values, which stay null if GetSurvey
                        // has not run.
                        await Application.Current.MainPage.DisplayAlert("Study Survey", GetSurveyIP6Message(), "OK");
                    }

                    // Navigation waits for the alert to be dismissed, and the logout parameter is
                    // sent whether or not the alert was shown.
                    await _navigationService.NavigateAsync("LoggedInPage", navParams);
                });
            }
        }

        public async void NavigateToSurvey()
        {
            await  _navigationService.NavigateAsync("SurveyPage", null);
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Without a valid session the absolute path rebuilds the stack at LoggedInPage instead
            // of loading the survey.
            if (SessionHelper.IsValidUser)
            {
                IsBusy = true;
                // IsBusy brackets the whole survey load, including any navigation GetSurvey
                // starts.
                await TaskUtilities.FireSafeAsync(GetSurvey(), this, parameters);
                IsBusy = false;
            }
            else
            {
                await _navigationService.NavigateAsync("/NavigationPage/LoggedInPage");
            }
        }
        private async Task GetSurvey()
        {
            string url = "survey/" + CaseId;
            SurveyDto survey = await JsonToObject<SurveyDto>.GetAsync(_apiService, url);

            // The numeric period must be mapped to its lookup description before the completion
            // query, because that query takes the period by name.
            string periodName = await GetRedCapPeriod(survey.PatientProtocol.CurrentPeriod);
            string eventUrl = "redcap/GetCompletionDate?caseId=" + CaseId + "&periodName=" + periodName;

            // verify if RedCap Event Completion Date exists
            VerifyCompletedSurvey =
                        await JsonToObject<string>.GetAsync(_apiService, eventUrl);

            // get contact info from db
            await GetContactInfoFromDB();

            // get expires date
            PeriodEndDate = survey.PatientProtocol9819.SurveyExpires.Value.ToString("d");

            // get complete redcap url
            await GetCompleteURLFromDB();

            // A completion date on the server with no CompletedDate on the survey means the
            // completion has not been recorded yet, so it is posted before the message page opens.
            if (!string.IsNullOrEmpty(VerifyCompletedSurvey))
            {
                if (survey.PatientProtocol9819.CompletedDate == null)
                {
                    await GetSurveyCompletion(survey.PatientProtocol.CurrentPeriod);
                }
                // show survey completed message page
                var navParams = new NavigationParameters();
                // Periods 1 to 4 map to message codes; any other period navigates with no
                // "message" parameter.
                if (survey.PatientProtocol.CurrentPeriod == 1)
                {
                    navParams.Add("message", "IP8");
                }
                else if (survey.PatientProtocol.CurrentPeriod == 2)
                {
                    navParams.Add("message", "IP11c");
                }
                else if (survey.PatientProtocol.CurrentPeriod == 3)
                {
                    navParams.Add("message", "IP12c");
                }
                else if (survey.PatientProtocol.CurrentPeriod == 4)
                {
                    navParams.Add("message", "IP13c");
                }

                // The "../" prefix removes the current page from the stack, so going back from the
                // message does not return to the survey.
                await _navigationService.NavigateAsync("../SurveyMessagePage", navParams);
            }
            else if (survey.RedcapSurveyLink != null)
            {
                // The link is shown only for an incomplete survey that has a link; otherwise
                // SurveyURLIsVisible keeps its earlier value.
                SurveyURL = survey.RedcapSurveyLink;
                SurveyURLIsVisible = true;
            }
        }
        /// <summary>
        /// The stored "Contacts" set is indexed by App.eContacts values, so its order must match
        /// that enum; a list shorter than the highest index used throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private async Task GetContactInfoFromDB()
        {
            List<string> cList = new List<string>();
            // Task.Run moves the synchronous database read off the UI thread.
            cList = await Task.Run(() => _localDbService.GetSets("Contacts"));

            ContactPhone = cList[(int)App.eContacts.Call_phone];
            ContactEmail = cList[(int)App.eContacts.Email_Address];
            ContactAddress = cList[(int)App.eContacts.Mailing_address];
        }
        /// <summary>
        /// Takes the first entry of the "RedcapCompleteURL" set; an empty set throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private async Task GetCompleteURLFromDB()
        {
            List<string> SurveyCompleteUrlList = new List<string>();
            SurveyCompleteUrlList = await Task.Run(() => _localDbService.GetSets("RedcapCompleteURL"));

            CompleteSurveyURL = SurveyCompleteUrlList[0];
        }
        /// <summary>
        /// Both branches build the same "/survey/complete/{CaseId}" path, so Period does not change
        /// the request, and the caller does not use the returned bool.
        /// </summary>
        private async Task<bool> GetSurveyCompletion(int Period)
        {
            string url;

            if (Period == 1)
            {
                url = string.Format("/survey/complete/" + CaseId);
            }
            else
            {
                url = string.Format("/survey/complete/" + CaseId);
            }

            return await JsonToObject<bool>.GetAsync(_apiService, url);
        }
        /// <summary>
        /// Null contact values or PeriodEndDate become empty text in the concatenation, leaving
        /// only the headings.
        /// </summary>
        private string GetSurveyIP6Message()
        {
            return string.Format("Thank you for taking the time to begin the survey. At this time, your survey is not yet complete.  \n\n"
                + "Please remember to complete the survey by " + PeriodEndDate + ".\n\n"
                + "Remember, if you are not sure how to answer any questions, just choose the best response you can.\n\n"
                + "Contact us at any time if you have questions.\n\n"
                + "We welcome your comments and questions. Call, write, or email us.\n\n"
                + "Phone\n" + ContactPhone + "\n\n"
                + "Mail\n" + ContactAddress + "\n\n"
                + "Email\n" + ContactEmail + "\n\n");
        }
        /// <summary>
        /// Fetches the period lookup set and returns the Description of the first entry whose Code
        /// is "Period" plus the number, e.g. 2 gives "Period2"; First throws
        /// InvalidOperationException if no entry matches.
        /// </summary>
        private async Task<string> GetRedCapPeriod(int Period)
        {
            string url = "/public/lookups?setName=Redcap9819Period";
            return (await JsonToObject<List<LookUp4DDsDto>>.GetAsync(_apiService, url)).Where(x => x.Code == "Period" + Period.ToString()).Select(x => x.Description).First();
        }
    }
}
