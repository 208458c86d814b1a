/*
 * Collects an appointment's date, time, location, notes and type, and either creates it or updates
 * an existing one through the "centaur/Appointment" API. On navigation it reads the caller's
 * parameters: an optional MHAP item or set id to preselect a type, an optional start date, and an
 * optional FHIR id that loads an existing appointment from the server. Adding builds a
 * CentaurAppointment from the bound properties, then sends a PUT when an id is present and a POST
 * when it is not. After saving or cancelling it navigates back, using the page name the caller
 * passed in. The submit button stays disabled until a type title has been chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspireShared;
using InspireShared.CentaurModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    /// <summary>
    /// View model for the appointment entry page; the ILocalDbService supplies appointment types,
    /// and results return to the page named by NavigateFromPage.
    /// </summary>
    public class AppointmentDetailViewModel : BaseViewModel, INavBarAware
    {
        readonly ILocalDbService _localDbService;
        private DateTime appointmentDate;
        private string appointmentLocation;
        private TimeSpan appointmentTime;
        private string appointmentNotes;
        private string submitButtonText;
        private string selectedAppointmentTypeList;
        private bool enableButton;

        public bool ShowBackButton => true;

        public AppointmentDetailViewModel(INavigationService navigationService, ILocalDbService localDbService,
            IApiService apiService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            Title = "Enter appointment";
            // A fresh instance has a zero TimeSpan, so the time defaults to 12:00.
            AppointmentTime =
                AppointmentTime.TotalHours.Equals(0) ? new TimeSpan(12, 0, 0) : AppointmentTime;

            // DateTime.MinValue is the unset default, so the date becomes today; the setter then
            // truncates it to midnight.
            AppointmentDate = AppointmentDate == DateTime.MinValue ? DateTime.Now : AppointmentDate;

            EnableButton = false;
        }

        public DateTime? CalendarPageDate { get; set; }

        public string NavigateFromPage { get; set; }

        public int AppointmentFhirId { get; set; }

        public string CardName { get; set; }

        public int SetsId { get; set; }

        public int MhapItemsId { get; set; }

        public DateTime AppointmentDate
        {
            get { return appointmentDate; }
            set
            {
                if (SetProperty(ref appointmentDate, value))
                {
                    // Once SetProperty has stored and announced the new value, the field is
                    // overwritten with only its date part, so 14:30 on a given day is stored as
                    // 00:00 that day. The time of day is kept separately in AppointmentTime and
                    // added back when the appointment is saved.
                    appointmentDate = value.Date;
                }
            }
        }

        public string AppointmentLocation
        {
            get => appointmentLocation;
            set => SetProperty(ref appointmentLocation, value);
        }

        public TimeSpan AppointmentTime
        {
            get => appointmentTime;
            set => SetProperty(ref appointmentTime, value);
        }

        public string AppointmentNotes
        {
            get => appointmentNotes;
            set => SetProperty(ref appointmentNotes, value);
        }

        public string SubmitButtonText
        {
            get => submitButtonText;
            set => SetProperty(ref submitButtonText, value);
        }

        public string SelectedAppointmentTypeList
        {
            get => selectedAppointmentTypeList;
            set
            {
                if (SetProperty(ref selectedAppointmentTypeList, value))
                {
                    selectedAppointmentTypeList = value;

                    // Any non-empty title enables the submit button, and an empty string disables
                    // it again.
                    if (SelectedAppointmentTypeList.Length > 0)
                        EnableButton = true;
                    else
                        EnableButton = false;
                }
            }
        }

        public bool EnableButton
        {
            get => enableButton;
            set => SetProperty(ref enableButton, value);
        }

        /// <summary>
        /// Rebuilt from the local database on every read; each type's TitleAppend is taken and
        /// duplicates are removed, so two types that share a title show as one entry.
        /// </summary>
        public List<string> AppoinmentTypeList
        {
            get
            {
                var appointmentTypes = _localDbService.GetAppointmentType();
                var names = new List<string>();
                appointmentTypes.ForEach(x => names.Add(x.TitleAppend));
                return names.Distinct().ToList();
            }
        }

        public ICommand CancelCommand => new Command(async () => await CancelButtonTapped());

        /// <summary>
        /// Runs through FireSafeAsync with this view model and the parameters stored by the base
        /// OnNavigatedTo, so the ArgumentException for an unknown type surfaces there.
        /// </summary>
        public ICommand AddCommand => new Command(async () => await AddButtonTapped().FireSafeAsync(this, navigationParameters));

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Convert.ToInt32 returns 0 for a missing (null) parameter, and 0 skips the lookups
            // below.
            MhapItemsId = Convert.ToInt32(parameters["mhapItemId"]);
            SetsId = Convert.ToInt32(parameters["setsId"]);
            CardName = parameters["cardName"] != null ? parameters["cardName"].ToString() : string.Empty;
            // When no source page is given, "../CalendarPage" is used. It does not equal
            // "CalendarPage", so AddButtonTapped passes it to NavigateAsync rather than calling
            // GoBackAsync.
            NavigateFromPage = parameters["navigatefrom"] != null ? parameters["navigatefrom"].ToString() : "../CalendarPage";
            AppointmentDate = parameters["calendardate"] != null
                ? Convert.ToDateTime(parameters["calendardate"])
                : DateTime.Now;
            // The label reflects only whether an fhirId key was passed, even if its value later
            // proves not to be positive.
            SubmitButtonText = parameters["fhirId"] != null ? "Update an appointment" : "Add an appointment";

            if (MhapItemsId > 0)
            {
                var mhapItem = _localDbService.GetMhapItem(MhapItemsId);
                var appointmentType = _localDbService.GetAppointmentTypeByTitleIdAndServiceTable(mhapItem.ID, "MhapItems");
                SelectedAppointmentTypeList = appointmentType.TitleAppend;
            }

            // Runs after the MHAP item check, so when both ids are positive the set's type wins.
            if (SetsId > 0)
            {
                var appointmentType = _localDbService.GetAppointmentTypeByTitleIdAndServiceTable(SetsId, "Sets");
                SelectedAppointmentTypeList = appointmentType.TitleAppend;
            }

            // Loading an existing appointment comes last, so the server's values replace the date
            // and type set above.
            if (parameters["fhirId"] != null && Convert.ToInt32(parameters["fhirId"]) > 0)
            {
                AppointmentFhirId = Convert.ToInt32(parameters["fhirId"]);

                await GetAppointmentAsync(AppointmentFhirId).FireSafeAsync(this, parameters);
            }
        }

        private async Task AddButtonTapped()
        {
            // The chosen title is mapped back to a local type record, whose table id, table name
            // and title identify the service type on the server.
            var appointmentType = _localDbService.GetAppointmentTypeByTitleAppend(SelectedAppointmentTypeList);

            if (appointmentType == null)
            {
                throw new ArgumentException("Invalid Appointment type!");
            }

            // CaseId is shared across view models through App.CaseId, and its setter only accepts
            // integer strings.
            var patientId = Convert.ToInt32(CaseId);
            var payload = JsonConvert.SerializeObject(new CentaurAppointment
            {
                Id = AppointmentFhirId > 0 ? AppointmentFhirId.ToString() : string.Empty,
                ServiceTypeId = appointmentType.TableId.ToString(),
                ServiceTypeTable = appointmentType.TableName,
                ServiceTypeTitle = appointmentType.Title,
                StartDate = AppointmentDate + AppointmentTime,
                Location = AppointmentLocation,
                Notes = AppointmentNotes,
                Status = AppointmentStatus.Queued,
                PatientId = patientId
            });

            var appointment = new CentaurAppointment();
            // Picks one of four URLs. With CardName "Walk" and id 5 the result is
            // "centaur/Appointment/5?cardName=Walk"; with no card name and no id it is plain
            // "centaur/Appointment".
            var url = !string.IsNullOrEmpty(CardName)
                ? AppointmentFhirId > 0
                    ? $"centaur/Appointment/{AppointmentFhirId}?cardName={CardName}"
                    : $"centaur/Appointment/?cardName={CardName}"
                : AppointmentFhirId > 0
                    ? $"centaur/Appointment/{AppointmentFhirId}"
                    : "centaur/Appointment";

            if (AppointmentFhirId > 0)
            {
                appointment =
                    await JsonToObject<CentaurAppointment>.PutAsync(_apiService, url, payload);
            }
            else
            {
                appointment =
                    await JsonToObject<CentaurAppointment>.PostAsync(_apiService, url, payload);
            }

            var fhirId = appointment.Id;

            // Records the card name in session state, or an empty string when no card started this
            // flow.
            Helpers.SessionHelper.DailyTaskCompleted = !string.IsNullOrEmpty(CardName) ? CardName : string.Empty;

            if (!string.IsNullOrEmpty(NavigateFromPage))
            {
                var navParams = new NavigationParameters { { "navigateFrom", "AppointmentDetailPage" } };

                // This exact match only pops the page; any other page name is navigated to, with a
                // navigateFrom marker.
                if (NavigateFromPage == "CalendarPage")
                {
                    await _navigationService.GoBackAsync();
                }
                else
                {
                    await _navigationService.NavigateAsync(NavigateFromPage, navParams);
                }
            }
            else
            {
                await _navigationService.GoBackAsync();
            }
        }

        private async Task CancelButtonTapped()
        {
            if (!string.IsNullOrEmpty(NavigateFromPage))
            {
                var navParams = new NavigationParameters { { "navigateFrom", "AppointmentDetailPage" } };

                // When started from a card, the caller's page is reopened with no parameters;
                // otherwise the page goes back and passes the navigateFrom marker.
                if (!string.IsNullOrEmpty(CardName))
                {
                    await _navigationService.NavigateAsync(NavigateFromPage, null);
                }
                else
                {
                    await _navigationService.GoBackAsync(navParams);
                }
            }
            else
            {
                await _navigationService.GoBackAsync();
            }
        }

        /// <summary>
        /// Fills the form from the server copy. Date and time are split because the date setter
        /// drops the time part. The stored ServiceTypeId string is parsed to an int to look up the
        /// matching type title locally, which also enables the submit button.
        /// </summary>
        public async Task GetAppointmentAsync(int fhirId)
        {
            var appointment =
                await JsonToObject<CentaurAppointment>.GetAsync(_apiService, $"centaur/Appointment/{fhirId}");

            AppointmentDate = appointment.StartDate.DateTime;
            AppointmentTime = appointment.StartDate.DateTime.TimeOfDay;
            AppointmentLocation = appointment.Location;
            AppointmentNotes = appointment.Notes;
            SelectedAppointmentTypeList =
                _localDbService.GetTitleAppendByTableIdAndTableName(Convert.ToInt32(appointment.ServiceTypeId),
                    appointment.ServiceTypeTable);
        }
    }
}
