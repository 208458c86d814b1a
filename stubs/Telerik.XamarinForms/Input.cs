// Stand-in for Telerik UI for Xamarin's RadCalendar (Telerik.XamarinForms.Input) and the ValueChangedEventArgs of
// Telerik.XamarinForms.Common: the selected date (two-way), the displayed month and the appointments it shows. A date
// selected outside the displayed month brings that month into view, and each change raises its event.
using System;
using System.Collections.Generic;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Common
{
    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T previousValue, T newValue)
        {
            PreviousValue = previousValue;
            NewValue = newValue;
        }

        public T PreviousValue { get; }
        public T NewValue { get; }
    }
}

namespace Telerik.XamarinForms.Input
{
    public interface IAppointment
    {
        DateTime StartDate { get; }
        DateTime EndDate { get; }
        string Title { get; }
        string Detail { get; }
        bool IsAllDay { get; }
        Color Color { get; }
    }

    public class AppointmentTappedEventArgs : EventArgs
    {
        public AppointmentTappedEventArgs(IAppointment appointment)
        {
            Appointment = appointment;
        }

        public IAppointment Appointment { get; }
    }

    public enum CalendarViewMode
    {
        Month,
        Week,
        Day,
        Year
    }

    public class RadCalendar : View
    {
        public static readonly BindableProperty AppointmentsSourceProperty = BindableProperty.Create(nameof(AppointmentsSource), typeof(IEnumerable<IAppointment>), typeof(RadCalendar));
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(RadCalendar), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadCalendar)b).OnSelectedDateChanged((DateTime?)o, (DateTime?)n));
        public static readonly BindableProperty DisplayDateProperty = BindableProperty.Create(nameof(DisplayDate), typeof(DateTime), typeof(RadCalendar), null,
            propertyChanged: (b, o, n) => ((RadCalendar)b).DisplayDateChanged?.Invoke(b, new ValueChangedEventArgs<object>(o, n)),
            defaultValueCreator: b => DateTime.Today);
        public static readonly BindableProperty ViewModeProperty = BindableProperty.Create(nameof(ViewMode), typeof(CalendarViewMode), typeof(RadCalendar), CalendarViewMode.Month);

        public IEnumerable<IAppointment> AppointmentsSource { get => (IEnumerable<IAppointment>)GetValue(AppointmentsSourceProperty); set => SetValue(AppointmentsSourceProperty, value); }
        public DateTime? SelectedDate { get => (DateTime?)GetValue(SelectedDateProperty); set => SetValue(SelectedDateProperty, value); }
        public DateTime DisplayDate { get => (DateTime)GetValue(DisplayDateProperty); set => SetValue(DisplayDateProperty, value); }
        public CalendarViewMode ViewMode { get => (CalendarViewMode)GetValue(ViewModeProperty); set => SetValue(ViewModeProperty, value); }

        public event EventHandler<ValueChangedEventArgs<object>> SelectionChanged;
        public event EventHandler<ValueChangedEventArgs<object>> DisplayDateChanged;

        public bool TrySetViewMode(CalendarViewMode viewMode, bool animate = true)
        {
            ViewMode = viewMode;
            return true;
        }

        void OnSelectedDateChanged(DateTime? oldDate, DateTime? newDate)
        {
            SelectionChanged?.Invoke(this, new ValueChangedEventArgs<object>(oldDate, newDate));
            if (newDate.HasValue && (newDate.Value.Year != DisplayDate.Year || newDate.Value.Month != DisplayDate.Month))
            {
                DisplayDate = newDate.Value.Date;
            }
        }
    }
}
