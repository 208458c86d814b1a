/*
 * Backs a page with one command. The command registers the patient for App.CaseId with the API,
 * asks for the current CaseId's survey status, stores it in SessionHelper.RandomizedGroup and
 * routes to the page that status calls for. ShowTour reads and writes the "ShowTour" preference,
 * which the routing also checks to choose between onboarding and the home page.
 */
using Prism.Navigation;
using System;
using InspirePhone.Interfaces;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using InspirePhone.Helpers;
using InspireShared.CentaurModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class ImpersonateViewModel : BaseViewModel, INavBarAware
    {
        private bool showTour;
        public bool ShowBackButton => false;
        public Command NextCommand { get; }

        public ImpersonateViewModel(INavigationService navigationService,
            IApiService apiService) : base(navigationService, apiService)
        {
            Title = "Impersonate Page";
            // The substring tests for "Control" come before the test for "Intervention", so a
            // status containing both goes to the control screen. The remaining statuses must match
            // exactly, and any other value leads to the error page.
            NextCommand = new Command(async () =>
            {
                CentaurPatient centaurPatient = new CentaurPatient { CaseId = App.CaseId };

                await JsonToObject<CentaurPatient>.PostAsync(_apiService, "centaur/Patient", JsonConvert.SerializeObject(centaurPatient));

                string homepageValue = await JsonToObject<string>.GetAsync(_apiService, $"/survey/status/{CaseId}");
                SessionHelper.RandomizedGroup = homepageValue;
                if (homepageValue.Contains("Control"))
                {
                    await _navigationService.NavigateAsync("../ControlScreenPage");
                }
                else if (homepageValue.Contains("Intervention"))
                {
                    // The preference defaults to true, so onboarding shows until ShowTour is set
                    // to false.
                    if(Preferences.Get("ShowTour", true))
                    {
                        await _navigationService.NavigateAsync("../OnboardingPage");
                    } else
                    {
                        await _navigationService.NavigateAsync("../HomePage");
                    }
                }
                else if (homepageValue == "Survey")
                {
                    await _navigationService.NavigateAsync("../SurveyMessagePage");
                }
                else if(homepageValue == "NotRandomized")
                {
                    // NotRandomized and BaselineSurveyExpired open the same message page and are
                    // told apart by the "status" parameter.
                    NavigationParameters navParams = new NavigationParameters
                    {
                        { "status", "NotRandomized" },
                    };
                    await _navigationService.NavigateAsync("../SurveyMessagePage", navParams);
                }
                else if (homepageValue == "BaselineSurveyExpired")
                {
                    NavigationParameters navParams = new NavigationParameters
                    {
                        { "status", "BaselineSurveyExpired" },
                    };
                    await _navigationService.NavigateAsync("../SurveyMessagePage", navParams);
                }
                else
                {
                    await _navigationService.NavigateAsync("../ErrorPage");
                }
            }
            );
            
        }

        /// <summary>
        /// The getter reads the stored preference rather than the backing field, so the value
        /// persists across launches; the field serves only SetProperty's change notification.
        /// </summary>
        public bool ShowTour
        {
            get
            {
                return Preferences.Get("ShowTour", true);
            }
            set
            {
                Preferences.Set("ShowTour", value);
                SetProperty(ref showTour, value);
            }
        }
    }
}
