/*
 * Shows the current case's appointments around a selected date and routes add, edit and delete
 * actions. On each arrival it loads the filter key/value pairs once, then fetches appointments for
 * SelectedDate from the API. Each one becomes a one-hour Appointment, coloured by whether its
 * service item falls into the Heart or Cancer filter groups. DisplayDateChanged repeats the fetch
 * when the shown date moves. Edit and delete pass the selected appointment's fields on, so the
 * detail page or the delete popup can show them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using InspireShared.CentaurModels;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspirePhone.Services;
using InspirePhone.Views;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class CalendarViewModel : BaseViewModel, INavBarAware
    {
        /// <summary>
        /// This is the same service as the base _navigationService, kept in its own field to hand
        /// to the delete popup.
        /// </summary>
        readonly INavigationService internalNavigationService;
        readonly ILocalDbService _localDbService;

        public CalendarViewModel(INavigationService navigationService,
                               ApiService apiService,
                               ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            internalNavigationService = navigationService;

            Title = "Calendar";
            Appointments = new System.Collections.ObjectModel.ObservableCollection<Appointment>();
            FilterList = new List<KeyValuePair<int, string>>();
            // Starts at today, so the first fetch uses today's date.
            SelectedDate = DateTime.Today;
        }

        public List<KeyValuePair<int, string>> FilterList { get; set; }
        
        System.Collections.ObjectModel.ObservableCollection<Appointment> appointments;
        public System.Collections.ObjectModel.ObservableCollection<Appointment> Appointments
        {
            get
            {
                return appointments;
            }
            set
            {
                if (SetProperty(ref appointments, value))  //Only fires if something is changed
                    appointments = value;

            }
        }

        Appointment selectedAppointment;
        public Appointment SelectedAppointment
        {
            get => selectedAppointment;
            set => SetProperty(ref selectedAppointment, value);
        }

        DateTime selectedDate;
        public DateTime SelectedDate
        {
            get => selectedDate;
            set => SetProperty(ref selectedDate, value);
        }

        bool sideDrawerOpen;
        public bool SideDrawerOpen
        {
            get => sideDrawerOpen;
            set => SetProperty(ref sideDrawerOpen, value);
        }

        public bool ShowBackButton => true;

        public ICommand AddCommand => new Command(async () => await AddButtonTapped());
        public ICommand EditCommand => new Command(async () => await EditButtonTapped());
        public ICommand DeleteCommand => new Command(async () => await DeleteButtonTapped());

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            IsBusy = true;
            // Filters load only on the first arrival, but every arrival fetches appointments
            // again, so the list is current after returning from another page.
            if (FilterList.Count == 0)
            {
                await GetFilters();
            }

            await TaskUtilities.FireSafeAsync(GetAppointments(), this, parameters, ErrorType.Generic);
            IsBusy = false;
            
            SideDrawerOpen = false;
        }

        /// <summary>
        /// Public so the view can call it when the shown date changes; GetAppointments reads
        /// SelectedDate, so that must already hold the new date.
        /// </summary>
        public async void DisplayDateChanged()
        {
            IsBusy = true;
            await TaskUtilities.FireSafeAsync(GetAppointments(), this, navigationParameters, ErrorType.Generic);
            IsBusy = false;
        }
      
        async Task AddButtonTapped()
        {
            var navParams = new NavigationParameters();
            navParams.Add("navigatefrom", "CalendarPage");
            navParams.Add("calendardate", SelectedDate);

            await _navigationService.NavigateAsync("AppointmentDetailPage", navParams);
        }

        async Task EditButtonTapped()
        {
            // Edit requires a selected appointment. Its FhirId goes in the page URI query, and the
            // other fields go in the parameters.
            var fhirId = SelectedAppointment.FhirId;

            var navParams = new NavigationParameters();
            navParams.Add("navigatefrom", "CalendarPage");
            navParams.Add("calendardate", SelectedDate);
            
            //Add all back in so if canceled, it shows all the correct info
            navParams.Add("title", SelectedAppointment.Title);
            navParams.Add("startdate", SelectedAppointment.StartDate);
            // Missing location or notes become empty strings, so the detail page receives no nulls
            // for them.
            navParams.Add("location", SelectedAppointment.Location ?? string.Empty);
            navParams.Add("notes", SelectedAppointment.Notes ?? string.Empty);

            await _navigationService.NavigateAsync("AppointmentDetailPage?fhirId=" + fhirId, navParams);
        }

        async Task DeleteButtonTapped()
        {
            var navParams = new NavigationParameters();
            navParams.Add("navigatedFrom", "CalendarPage");
            navParams.Add("fhirid", SelectedAppointment.FhirId.ToString());
            // The delete popup gets status "Cancelled" with the appointment and case fields.
            navParams.Add("status", "Cancelled");
            
            navParams.Add("title", SelectedAppointment.Title);
            navParams.Add("startdate", SelectedAppointment.StartDate);
            navParams.Add("location", SelectedAppointment.Location ?? string.Empty);
            navParams.Add("notes", SelectedAppointment.Notes ?? string.Empty);
            navParams.Add("caseid", CaseId);

            // The popup is pushed on the popup stack rather than through Prism navigation, so it
            // receives the services directly.
            await PopupNavigation.Instance.PushAsync(new DeletePopupPage(internalNavigationService, _apiService, _localDbService, navParams));
        }

        async Task GetAppointments()
        {
            // The date is formatted with the invariant culture as yyyy-MM-dd, so the query does
            // not change with the device locale.
            var path = $"centaur/AppointmentsByPatient?caseId={CaseId}&date={SelectedDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}&interval=m";
            var appointments = await JsonToObject<List<CentaurAppointment>>.GetAsync(_apiService, path);

            //Get filter lists based on group name to see which appointments to color
            var cardioKeyList = FilterList.Where(x => x.Value == "Heart").Select(x => x.Key);
            var cancerKeyList = FilterList.Where(x => x.Value == "Cancer").Select(x => x.Key);

            Appointments.Clear();

            foreach (CentaurAppointment appointment in appointments)
            {
                var addAppt = new Appointment
                {
                    Title = _localDbService.GetTitleAppendByTableIdAndTableName(Convert.ToInt32(appointment.ServiceTypeId), appointment.ServiceTypeTable),
                    StartDate = appointment.StartDate.DateTime,
                    EndDate = appointment.StartDate.DateTime.AddHours(1),
                    Location = appointment.Location,
                    Notes = appointment.Notes,
                    FhirId = Convert.ToInt32(appointment.Id)
                };

                //Determine the color of the appointment in calendar based on groups it belongs to
                var cardioGroupList = new List<int>();
                var cancerGroupList = new List<int>();
                
                // Items from the Sets table skip both lookups, which leaves both lists empty and
                // gives the default colour.
                if (appointment.ServiceTypeTable != "Sets") //Return 0 items from this function
                {
                    cardioGroupList = _localDbService.GetMhapItemCategories(Convert.ToInt32(appointment.ServiceTypeId), cardioKeyList.ToList()); 
                    cancerGroupList = _localDbService.GetMhapItemCategories(Convert.ToInt32(appointment.ServiceTypeId), cancerKeyList.ToList()); 
                }

                // Heart membership wins when an item falls into both groups.
                if (cardioGroupList.Count > 0)
                {
                    addAppt.Color = Color.FromHex("#fe7066"); //Cardio
                }
                else if (cancerGroupList.Count > 0)
                {
                    addAppt.Color = Color.FromHex("#c370ff"); //Oncology
                }
                else
                {
                    addAppt.Color = Color.FromHex("#19bb82"); //Default
                }

                Appointments.Add(addAppt);
            }
        }
        private async Task GetFilters()
        {
            // Runs the local query on a thread-pool thread, and the result replaces FilterList.
            FilterList = await Task.Run(() => _localDbService.GetKeyValuePairBySetName("MhapFilters"));
        }
    }
}
