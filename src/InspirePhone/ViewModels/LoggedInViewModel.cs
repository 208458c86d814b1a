/*
 * Decides where the app goes after sign-in. With no valid session, it opens the sign-in page with
 * a sign-in URL, or a sign-out URL when "logout" was passed. With a valid session, it trades the
 * identity token for a case id and API token and registers the patient. It then updates the login
 * date, refreshes the local lookup tables and registers this device's install id, in that order,
 * and finally routes by the case's randomization status. Tables are rebuilt only when the server
 * reports a newer update than the local database holds.
 */
using InspireShared.CentaurModels;
using InspireShared.dto;
using InspireShared.SimsModels;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using Microsoft.AppCenter;
using Newtonsoft.Json;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class LoggedInViewModel : BaseViewModel
    {
        private readonly ILocalDbService _localDbService;
        private UserAttributeValues UserAttributeValue;


        public Command GoHome { get; }

        public LoggedInViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
        }

        /// <summary>
        /// Being async void, the method is not awaited by Prism, and every navigation below happens
        /// in its continuation.
        /// </summary>
        public async override void OnNavigatingTo(INavigationParameters parameters)
        {
            // Session properties must be loaded before IsValidUser and IdentityToken are read
            // below.
            await SessionHelper.AppPropertyInit();

            // Falls back to a default sign-in base when INSPIRE_SIGNIN_BASE is not set.
            var signInBase = Environment.GetEnvironmentVariable("INSPIRE_SIGNIN_BASE") ?? "https://login.example";
            var cognitoUrl = signInBase + "/login?response_type=token&client_id=YOUR_CLIENT_ID&redirect_uri=https://portal.example";
            // A logout request swaps the URL to the sign-out endpoint and clears the stored
            // session before the validity check below.
            if (parameters.ContainsKey("logout"))
            {
                cognitoUrl = signInBase + "/logout?response_type=token&client_id=YOUR_CLIENT_ID&redirect_uri=https://portal.example";
                await SessionHelper.ClearAppProperties();
            }

            if (SessionHelper.IsValidUser)
            {
                var url = $"/public/cognitos?idToken={SessionHelper.IdentityToken}";

                var info = await JsonToObject<CognitosDto>.PostAsync(_apiService, url);

                // A token with no matching case, shown as null or case id "0", clears the session
                // and opens the sign-in page modally, without a URL parameter.
                if (info == null || info.CaseId == "0")
                {
                    await SessionHelper.ClearAppProperties();

                    await _navigationService.NavigateAsync("CognitoPage", null, true);

                    return;
                }
                else
                {
                    CaseId = info.CaseId.ToString();
                    App.InspireToken = info.InspireToken;

                    var centaurPatient = new CentaurPatient()
                    {
                        CaseId = App.CaseId
                    };
                    centaurPatient = await JsonToObject<CentaurPatient>.PostAsync(_apiService, "centaur/Patient", JsonConvert.SerializeObject(centaurPatient));

                    // These run in this order and before any navigation, so pages opened below
                    // read local tables that are already refreshed.
                    await UpdateLoginDate().FireSafeAsync(this, parameters);
                    await UpdateTablesAsync().FireSafeAsync(this, parameters);
                    await StoreInstallIdToDB(info.CaseId).FireSafeAsync(this, parameters);

                    url = $"/survey/status/{App.CaseId}";

                    // The randomization status picks the first screen and is also kept in the
                    // session.
                    var randomizedStatus = await JsonToObject<string>.GetAsync(_apiService, url);

                    var flagToShowTour = false;

                    NavigationParameters navParam = new NavigationParameters();
                    SessionHelper.RandomizedGroup = randomizedStatus;

                    // The ../ prefix makes Prism replace this page rather than push on top of it.
                    // Any other status, including null, goes to ErrorPage.
                    switch (randomizedStatus)
                    {
                        case "Control":
                            await _navigationService.NavigateAsync("../ControlScreenPage");
                            break;
                        case "Intervention":

                            // Only the Intervention group is checked for the first-use tour.
                            flagToShowTour = await CheckShowTour();

                            if (flagToShowTour)
                            {
                                await _navigationService.NavigateAsync("../OnboardingPage");
                            }
                            else
                            {
                                await _navigationService.NavigateAsync("../HomePage");
                            }
                            break;
                        case "Survey":
                            await _navigationService.NavigateAsync("../SurveyMessagePage");
                            break;
                        case "NotRandomized":
                            // NotRandomized and BaselineSurveyExpired both use SurveyMessagePage
                            // and tell it which case applies through the status parameter.
                            navParam.Add("status", "NotRandomized");
                            await _navigationService.NavigateAsync("../SurveyMessagePage", navParam, false);

                            break;
                        case "BaselineSurveyExpired":
                            navParam.Add("status", "BaselineSurveyExpired");
                            await _navigationService.NavigateAsync("../SurveyMessagePage", navParam, false);

                            break;

                        default:
                            await _navigationService.NavigateAsync("../ErrorPage");
                            break;
                    }
                }
            }
            else
            {
                //login not sucessfull
                var navParam = new NavigationParameters();
                navParam.Add("url", cognitoUrl);

                // The true argument opens the sign-in page modally.
                await _navigationService.NavigateAsync("CognitoPage", navParam, true);
            }
            
        }

        private async Task UpdateLoginDate()
        {
            // CaseId is the base view model property set from info.CaseId during sign-in.
            var url = $"/home/patient/loginDate/{CaseId}";

            await JsonToObject<Cognitos>.PutAsync(_apiService, url);
        }

        /// <summary>
        /// Returns true only when no tour attribute exists for the case: it then stores "false" and
        /// returns true, while any stored value, even "true", gives false. Example: the first login
        /// finds null, posts "false" and opens OnboardingPage; the next login finds "false" and
        /// opens HomePage.
        /// </summary>
        private async Task<bool> CheckShowTour()
        {
            var flagForValue = false;

            UserAttributeValue = await JsonToObject<UserAttributeValues>.GetAsync(_apiService, $"user/GetAttributeById?caseid={App.CaseId}&attributeid={(int)Enums.VideoTourId.VideoTour}");

            var showTour = UserAttributeValue?.Value;

            if (showTour == null)
            {
                var userAttributeValue = new UserAttributeValues()
                {
                    CaseId = int.Parse(App.CaseId),
                    AttributeId = (int)Enums.VideoTourId.VideoTour,
                    Value = "false",
                    LastModifiedDate = DateTime.Now
                };
                // post value
                UserAttributeValue = await JsonToObject<UserAttributeValues>.PostAsync(_apiService, "user/attribute", JsonConvert.SerializeObject(userAttributeValue));
                flagForValue = true;
            }

            return flagForValue;
        }

        private async Task StoreInstallIdToDB(string caseId)
        {
            //Check AppCenter install ID exists and has been stored in DB                               
            if (!await AppCenter.IsEnabledAsync())
            {
                await AppCenter.SetEnabledAsync(true);
            }

            var installId = await AppCenter.GetInstallIdAsync();
            if (installId != null)
            {
                var url = $"Device/GetDeviceInfoByInstallId?installId={installId.ToString()}&caseId={Convert.ToInt32(caseId)}";

                var deviceInfo = await JsonToObject<DeviceInfo>.GetAsync(_apiService, url);
                                    
                // A record is created only when none matches this install id and case; an existing
                // record is left unchanged.
                if (deviceInfo == null)
                {
                    // if table record doesn't exist add row
                    var device = new DeviceInfo()
                    {
                        CaseId = Convert.ToInt32(caseId),
                        DeviceOS = Device.RuntimePlatform,
                        DeviceModel = Device.Idiom.ToString(),
                        InstallId = installId.ToString(),
                        IsActive = "Yes",
                        DateCreated = DateTime.Now,
                        DateUpdated = DateTime.Now
                    };
                    deviceInfo = await JsonToObject<DeviceInfo>.PostAsync(_apiService, "Device/DeviceInfo", JsonConvert.SerializeObject(device));
                }
            }
        }

        private async Task UpdateTablesAsync()
        {
            // A database never filled reports no date, which is taken as MinValue so that any
            // server date triggers a rebuild.
            var lastUpdate = _localDbService.GetLastUpdate() ?? DateTime.MinValue;
            var dbLastUpdate = await JsonToObject<DateTime>.GetAsync(_apiService, "phone/LastTableUpdate");
            
            // Equal timestamps skip the rebuild; only a strictly newer server time triggers it.
            if (dbLastUpdate > lastUpdate)
            {
                await RebuildTablesAsync();
            }
        }

        private async Task RebuildTablesAsync()
        {
            // Every table comes from the same endpoint, with its name substituted into the query
            // string.
            var formatString = "phone/GetDataByTableName?tablename={0}";
            var tableName = "TableUpdates";
            var url = string.Format(formatString, tableName);
            var tableUpdates = await JsonToObject<System.Collections.Generic.List<TableUpdates>>.GetAsync(_apiService, url);

            tableName = "Sets";
            url = string.Format(formatString, tableName);
            var sets = await JsonToObject<System.Collections.Generic.List<Sets>>.GetAsync(_apiService, url);

            tableName = "MhapItems";
            url = string.Format(formatString, tableName);
            var mhapItems = await JsonToObject<System.Collections.Generic.List<MhapItems>>.GetAsync(_apiService, url);

            tableName = "MhapItemLinks";
            url = string.Format(formatString, tableName);
            var mhapItemLinks = await JsonToObject<System.Collections.Generic.List<MhapItemLinks>>.GetAsync(_apiService, url);

            tableName = "SetsParentChild";
            url = string.Format(formatString, tableName);
            var setsParentChild = await JsonToObject<System.Collections.Generic.List<SetsParentChild>>.GetAsync(_apiService, url);

            // the tables are replaced only once every one has come; else the app keeps those it has and tries again next time
            if (tableUpdates == null || sets == null || mhapItems == null || mhapItemLinks == null || setsParentChild == null)
            {
                throw new InvalidOperationException("The tables could not be downloaded");
            }

            // Between the drop and the inserts, the local database holds no lookup data; the
            // tables are refilled from the five downloaded lists.
            _localDbService.DropAllTables();

            _localDbService.CreateAllTables();

            _localDbService.AddTableUpdates(tableUpdates);
            _localDbService.AddSets(sets);
            _localDbService.AddMhapItems(mhapItems);
            _localDbService.AddMhapItemLinks(mhapItemLinks);
            _localDbService.AddSetsParentChild(setsParentChild);

            // Runs last, after the downloaded tables are in place.
            _localDbService.CreateAppointmentTypeData();
        }
    }
}
