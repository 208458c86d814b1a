/*
 * Builds the calendar-reminder card's view model. It converts server appointments into display
 * items, shows the first two, and keeps the rest in a second collection behind a toggle.
 * GetAppointments fills both collections and resets the toggle. After that, ViewCommand holds
 * whichever of the two commands applies next, and each command swaps in the other.
 */
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspirePhone.ViewModels;
using InspireShared.CentaurModels;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace InspirePhone.ViewCellModels
{
    public class CalendarReminderCellModel : BaseViewModel
    {
        #region Setup

        readonly ILocalDbService _localDbService;

        private ObservableCollection<Appointment> appointments;
        private ObservableCollection<Appointment> allAppointments;
        private int countAppointments;
        private bool allAppointmentsIsVisible;
        private bool viewMoreIsVisible;
        private string viewMoreText;
        private ICommand viewCommand;

        /// <summary>
        /// Both collections are created empty here, and GetAppointments later clears and refills
        /// them in place, so bindings keep the same instances.
        /// </summary>
        internal CalendarReminderCellModel(INavigationService navigationService, IApiService apiService, ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;

            Title = "You have upcoming appointments";
            Appointments = new ObservableCollection<Appointment>();
            AllAppointments = new ObservableCollection<Appointment>();
        }

        public ObservableCollection<Appointment> Appointments
        {
            get => appointments; set
            {
                SetProperty(ref appointments, value);
            }
        }

        public ObservableCollection<Appointment> AllAppointments
        {
            get => allAppointments; set
            {
                SetProperty(ref allAppointments, value);
            }
        }

        /// <summary>
        /// Looks up the appointment type by its title in the local database and returns its
        /// TitleAppend text.
        /// </summary>
        public string GetAppointmentTitleAppend(String title) => _localDbService.GetAppointmentTypeByTitle(title).TitleAppend;

        #endregion

        #region Properties

        public int CountAppointments
        {
            get => countAppointments; set
            {
                SetProperty(ref countAppointments, value);
            }
        }

        public bool AllAppointmentsIsVisible
        {
            get => allAppointmentsIsVisible;
            set => SetProperty(ref allAppointmentsIsVisible, value);
        }

        public bool ViewMoreIsVisible
        {
            get => viewMoreIsVisible;
            set => SetProperty(ref viewMoreIsVisible, value);
        }

        public string ViewMoreText
        {
            get => viewMoreText;
            set => SetProperty(ref viewMoreText, value);
        }

        public ICommand ViewCommand
        {
            get => viewCommand;
            set => SetProperty(ref viewCommand, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of this property builds a new Command that reveals the hidden appointments and
        /// swaps ViewCommand to the collapse command.
        /// </summary>
        public ICommand ViewMoreAppointments => new Command(() =>
        {
            AllAppointmentsIsVisible = true;
            ViewMoreText = "View less appointments";
            ViewCommand = ViewLessAppointments;
        });

        public ICommand ViewLessAppointments => new Command(() =>
        {
            AllAppointmentsIsVisible = false;
            // Example: with 5 appointments this reads "View 3 more appointments", the number left
            // over after the two items that are always shown.
            ViewMoreText = $"View {CountAppointments - 2} more appointments";
            ViewCommand = ViewMoreAppointments;
        });

        #endregion 

        #region Methods

        public void GetAppointments(List<CentaurAppointment> dates)
        {
            // The total is stored before the loop so that the link text below can be computed from
            // it.
            countAppointments = dates.Count;

            Appointments.Clear();
            AllAppointments.Clear();

            foreach (CentaurAppointment a in dates)
            {
                // Dates render like "05 Mar" and times in 12-hour form like "02:30 PM". The title
                // comes from a local database lookup keyed by the service type id (converted to
                // int) and its table name.
                Appointment app = new Appointment
                {
                    Title = _localDbService.GetTitleAppendByTableIdAndTableName(Convert.ToInt32(a.ServiceTypeId), a.ServiceTypeTable),
                    StartDate = a.StartDate.DateTime,
                    StartDateText = $"{a.StartDate:dd} {a.StartDate:MMM}",
                    StartTimeText = $"{a.StartDate:hh}:{a.StartDate:mm} {a.StartDate:tt}",
                    Location = a.Location
                };

                // Only the day and month text is compared with today's, so the year plays no part
                // in marking an item "TODAY".
                if (app.StartDateText == $"{DateTime.Today:dd} {DateTime.Today:MMM}")
                    app.StartDateText = "TODAY";

                // The first two appointments in list order go to Appointments and every later one
                // goes to AllAppointments; for example, five dates give two and three.
                if (Appointments.Count < 2)
                    Appointments.Add(app);
                else
                    AllAppointments.Add(app);
            }

            // The card starts collapsed after each load, and the "more" link is shown only when
            // there are more than two appointments.
            AllAppointmentsIsVisible = false;
            ViewMoreIsVisible = (CountAppointments > 2) ? true : false;
            ViewMoreText = $"View {CountAppointments - 2} more appointments";
            ViewCommand = ViewMoreAppointments;
        }
        #endregion
    }
}
