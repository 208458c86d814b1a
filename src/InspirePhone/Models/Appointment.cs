/*
 * Calendar appointment that implements the Telerik IAppointment contract and raises change
 * notification for its start date. Setting StartDate also rebuilds the date and time display
 * strings, so those strings stay in step only when the date is changed through the property.
 */
using System;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace InspirePhone.Models
{
    public class Appointment : ObservableObject, IAppointment
    {
        DateTime _startDate;

        public DateTime StartDate
        {
            get { return _startDate; }
            // The text is rebuilt even when SetProperty reports no change. For example, 5 March
            // 14:30 gives "05 Mar" and "02:30 PM" under an English culture, and DateTimeText joins
            // them with a space.
            set {
                SetProperty(ref _startDate, value);
                this.StartDateText = String.Format("{0:dd} {0:MMM}", this._startDate);
                this.StartTimeText = String.Format("{0:hh}:{0:mm} {0:tt}", this._startDate);
            }
        }

        public string StartDateText { get; set; }
        public string StartTimeText { get; set; }
        public string DateTimeText { get { return this.StartDateText + " " + this.StartTimeText; } }

        public DateTime EndDate { get; set; }
        public int FhirId { get; set; }
        public string Title { get; set; }
        public string Detail { get; set; }
        public string Location { get; set; }
        public string Notes { get; set; }

        public bool IsAllDay { get; set; }

        public Color Color { get; set; }

        public Appointment()
        {
        }

        public Appointment(DateTime startDate, DateTime endDate, string title, string detail, bool isAllDay = false, Color? color = null)
        {
            StartDate = startDate;
            EndDate = endDate;
            Title = title;
            Detail = detail;
            IsAllDay = isAllDay;
            // A null color falls back to Color.Green.
            Color = color ?? Color.Green;
        }
    }
}
