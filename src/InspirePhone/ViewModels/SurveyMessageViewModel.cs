/*
 * Chooses which survey message code to show and loads the contact details shown with it. On
 * arrival, a user with a valid session gets phone, email and mailing address from the local
 * database. The message code is then either passed in as the message parameter or derived from the
 * status parameter and the survey period returned by the API. A user without a valid session is
 * sent to the login page. The commands open a mail link or move to the contact, survey or login
 * pages, and one of them passes a logout flag.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspireShared.dto;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class SurveyMessageViewModel : BaseViewModel
    {
        #region ServiceObjects
        private readonly ILocalDbService _localDbService;
        #endregion

        #region BackingFields
        /// <summary>
        /// Holds one of the message code strings below rather than a boolean.
        /// </summary>
        private string messageIsVisible;
        private string contactEmail;
        private string contactPhone;
        #endregion

        #region Constants
        public const string messageIP4 = "IP4";
        public const string messageIP11a = "IP11a";
        public const string messageIP11c = "IP11c";
        public const string messageIP12a = "IP12a";
        public const string messageIP12c = "IP12c";
        public const string messageIP13a = "IP13a";
        public const string messageIP13c = "IP13c";
        public const string messageIP10 = "IP10";
        public const string messageIP9 = "IP9";
        public const string messageIP9b = "IP9b";
        public const string messageIP8 = "IP8";
        #endregion

        #region Properties
        /// <summary>
        /// Mailing address read together with the phone and email; it is private.
        /// </summary>
        private string ContactAddress { get; set; }

        public string MessageIsVisible
        {
            get { return messageIsVisible; }
            set
            {
                SetProperty(ref messageIsVisible, value);
            }
        }

        public string ContactEmail
        {
            get { return contactEmail; }
            set
            {
                SetProperty(ref contactEmail, value);
            }
        }

        public string ContactPhone
        {
            get { return contactPhone; }
            set
            {
                SetProperty(ref contactPhone, value);
            }
        }
        #endregion

        #region Commands

        public ICommand EmailClick
        {
            get
            {
                // The command parameter is the address, and the mailto URI hands it to the
                // device's mail handler.
                return new Command<string>((string emailAddress) =>
                {
                    Device.OpenUri(new Uri("mailto:" + emailAddress));
                });
            }
        }
        public ICommand ContactUsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _navigationService.NavigateAsync("ContactUsGeneralPage");
                });
            }
        }

        /// <summary>
        /// Logout Command
        /// </summary>
        public ICommand LogoutTapCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The logout flag reaches LoggedInPage as the string "true".
                    NavigationParameters parameters = new NavigationParameters { { "logout", "true" } };
                    await _navigationService.NavigateAsync("LoggedInPage", parameters);
                });
            }
        }

        /// <summary>
        /// Survey Command
        /// </summary>
        public ICommand SurveyCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _navigationService.NavigateAsync("SurveyPage");
                });
            }
        }
        public ICommand LoginCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _navigationService.NavigateAsync("LoggedInPage");
                });
            }
        }
        #endregion
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="localDbService"></param>
        /// <param name="apiService"></param>
        public SurveyMessageViewModel(INavigationService navigationService, ILocalDbService localDbService,  IApiService apiService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;

        }

        /// <summary>
        /// Maps positions 1 to 11 to message codes; it is static, so it needs no instance.
        /// </summary>
        internal static Dictionary<int, string> CheckMessage()
        {
            return new Dictionary<int, string>
            {
                {1, messageIP11a }, 
                {2, messageIP11c },
                {3, messageIP12a },
                {4, messageIP12c },
                {5, messageIP13a },
                {6, messageIP13c },
                {7, messageIP10 },
                {8, messageIP9 },
                {9, messageIP9b  },
                {10, messageIP8 },
                {11, messageIP4 }
            };
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Only a valid session loads anything; otherwise the user goes to LoggedInPage and no
            // data is loaded.
            if (SessionHelper.IsValidUser)
            {
                IsBusy = true;
               

                // Contact details load before the message, and failures there are swallowed, so a
                // message is still chosen.
                await GetContactInfoFromDB();

                // An explicit message parameter wins and skips the survey request; otherwise the
                // status parameter, or an empty string when it is absent, drives GetMessage.
                if (parameters["message"] != null)
                {
                    MessageIsVisible = Convert.ToString(parameters["message"]);
                }
                else
                {
                    string currentStatus = string.Empty;
                    if (parameters["status"] != null)
                    {
                        currentStatus = parameters["status"].ToString();
                    }

                    await GetMessage(currentStatus);
                }

                IsBusy = false;
            }
            else
            {
                await _navigationService.NavigateAsync("LoggedInPage");
            }
        }

        /// <summary>
        /// Populate the contact info from the local DB.
        /// </summary>
        /// <returns></returns>
        private async Task GetContactInfoFromDB()
        {
            try
            {
                List<string> sets = new List<string>();
                sets = await Task.Run(() =>
                      _localDbService.GetSets("Contacts"));
                // The list is indexed by App.eContacts values. Any exception, such as a list
                // shorter than an index, is ignored and leaves the properties not yet assigned
                // unchanged.
                ContactPhone = sets[(int)App.eContacts.Call_phone];
                ContactEmail = sets[(int)App.eContacts.Email_Address];
                ContactAddress = sets[(int)App.eContacts.Mailing_address];
               
            }
            catch (Exception)
            {
                // ignore
            }
        }
        /// <summary>
        /// Retrieve the message based on the current status.
        /// </summary>
        /// <param name="currentStatus"></param>
        /// <returns></returns>
        private async Task GetMessage(string currentStatus)
        {
            // The survey is fetched for every status, even one whose message does not depend on
            // the period.
            string requestUri = "survey/" + CaseId.ToString();

            SurveyDto survey = await JsonToObject<SurveyDto>.GetAsync(_apiService, requestUri);

            if (!string.IsNullOrEmpty(currentStatus))
            {
                // Tracing the status: BaselineSurveyExpired gives IP9; NotRandomized gives IP9b in
                // period 1 and IP10 otherwise; any other non-empty status gives IP10.
                MessageIsVisible = (currentStatus == "BaselineSurveyExpired") ? messageIP9 :
                    (currentStatus == "NotRandomized") ? (survey.PatientProtocol.CurrentPeriod == 1) ? messageIP9b : messageIP10 : messageIP10;
            }
            else
            {
                // Without a status, the period alone decides: 1 gives IP4, 2 gives IP11a, 3 gives
                // IP12a, 4 gives IP13a. Any other period leaves MessageIsVisible unchanged.
                if (survey.PatientProtocol.CurrentPeriod == 1)
                {
                    MessageIsVisible = messageIP4;
                }
                else if (survey.PatientProtocol.CurrentPeriod == 2)
                {
                    MessageIsVisible = messageIP11a;
                }
                else if (survey.PatientProtocol.CurrentPeriod == 3)
                {
                    MessageIsVisible = messageIP12a;
                }
                else if (survey.PatientProtocol.CurrentPeriod == 4)
                {
                    MessageIsVisible = messageIP13a;
                }
            }
        }
    }
}
