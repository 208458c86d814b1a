/*
 * Confirmation popup that deletes an item chosen on an earlier page, with the branch picked by the
 * "navigatedFrom" navigation parameter. A calendar appointment is not removed but sent back to the
 * API with Cancelled status. A custom mood entry is deleted through the API, then removed from the
 * mood flow cache, which is passed back to the edit page. Both branches close the popup before
 * navigating through the view model's navigation service; Cancel only closes it.
 */
using System;
using System.Collections.Generic;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Prism.Navigation;
using InspireShared.CentaurModels;
using Newtonsoft.Json;
using InspirePhone.Interfaces;
using InspirePhone.Helpers;
using InspirePhone.Models;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using InspirePhone.ViewModels;


namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeletePopupPage : PopupPage
    {
        readonly INavigationService _navigationService;
        readonly IApiService _apiService;
        readonly ILocalDbService _localDbService;
        /// <summary>
        /// Supplies every value the delete branches read, so each key a branch reads must be
        /// present.
        /// </summary>
        NavigationParameters _navParams;

        internal DeletePopupPage(INavigationService navigationService, IApiService apiService, ILocalDbService localDbService, NavigationParameters navParams)
        {
            InitializeComponent();

            _navigationService = navigationService;
            _apiService = apiService;
            _localDbService = localDbService;
            _navParams = navParams;

            // The view model holds the navigation service that both branches use to move back
            // after the popup closes.
            BindingContext = new DeletePopupViewModel(_navigationService, apiService);
        }

        private async void DeleteButton_Clicked(object sender, EventArgs e)
        {
            var navFrom = _navParams["navigatedFrom"].ToString();

            if (navFrom == "CalendarPage")
            {
                string fhirId = _navParams["fhirid"].ToString();

                AppointmentType appt = _localDbService.GetAppointmentTypeByTitleAppend(_navParams["title"].ToString());//find service type
                // A title with no local match stops the cancel before any API call is made.
                if (appt == null) { throw new ArgumentException("Appointment type title not found!"); }

                CentaurAppointment appointment = new CentaurAppointment();
                appointment.Id = fhirId;
                // Cancelling is an update, so the other fields are rebuilt from the parameters to
                // be sent back unchanged.
                appointment.Status = AppointmentStatus.Cancelled;
                appointment.ServiceTypeId = appt.TableId.ToString();
                appointment.ServiceTypeTable = appt.TableName;
                appointment.ServiceTypeTitle = appt.Title;
                appointment.StartDate = Convert.ToDateTime(_navParams["startdate"]);
                appointment.Location = _navParams["location"].ToString();
                appointment.Notes = _navParams["notes"].ToString();
                appointment.PatientId = Convert.ToInt32(_navParams["caseid"]);

                await JsonToObject<CentaurAppointment>.PutAsync(_apiService, "centaur/Appointment/" + fhirId, JsonConvert.SerializeObject(appointment));

                PopupNavigation.Instance.PopAsync(true);

                (this.BindingContext as DeletePopupViewModel)._nav.NavigateAsync("../CalendarPage");
            }
            else if (navFrom == "EditCustomMoodPage")
            {
                MoodFlowCache moodFlow = new MoodFlowCache();
                // With no cache passed, an empty cache is used so the list removals below still
                // have a target.
                if (_navParams[App.MoodFlowParamKey] != null)
                {
                    moodFlow = (MoodFlowCache)_navParams[App.MoodFlowParamKey];
                }

                var fhirId = _navParams["fhirId"].ToString();

                await JsonToObject<CentaurCondition>.DeleteAsync(_apiService, "centaur/Condition/" + fhirId);

                string text = _navParams["text"].ToString();
                // A "Bothers" origin means the text came from the bothers lists, and any other
                // origin means small steps.
                if (_navParams["rootNavFrom"].ToString().Contains("Bothers"))
                {
                    moodFlow.AllBothersList.Remove(text);
                    moodFlow.SelectedBothers.Remove(text);

                }
                else
                {
                    moodFlow.CustomSmallStepsList.Remove(text);

                    // Clearing a selected step that was just deleted keeps the cache from pointing
                    // at a removed entry.
                    if (moodFlow.SelectedSmallStep == text)
                    {
                        moodFlow.SelectedSmallStep = "";
                    }
                }

                // "navigatedFrom" is set to the root origin so the edit page shows the same list
                // it came from, now without the deleted text.
                NavigationParameters navigationParameters = new NavigationParameters
                            {
                                { "navigatedFrom", _navParams["rootNavFrom"].ToString() },
                                { App.MoodFlowParamKey, moodFlow }
                            };

                PopupNavigation.Instance.PopAsync(true);


                (this.BindingContext as DeletePopupViewModel)._nav.NavigateAsync("../EditCustomMoodPage", navigationParameters);
            }
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            // Closes the popup with animation and sends no API request.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
