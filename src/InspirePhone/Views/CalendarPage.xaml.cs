/*
 * Code-behind for a calendar page that wires Telerik RadCalendar events, SkiaSharp drawing and
 * context-menu items to the bound CalendarViewModel. Both calendar selection changes and
 * display-date changes set the calendar's SelectedDate. Display-date changes also notify the view
 * model. A button toggles a side drawer, and the button's binding context decides which
 * appointment the view model holds as selected.
 */
using System;
using InspirePhone.Controls;
using InspirePhone.ViewModels;
using SkiaSharp.Views.Forms;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarPage : ContentPage
    {
        public CalendarPage()
        {
            InitializeComponent();
        }

        void Handle_AppointmentTapped(object sender, AppointmentTappedEventArgs e)
        {
            var calendar = (sender as RadCalendar);
            // Tapping an appointment switches to the single-day view, with animation turned off so
            // the change is immediate.
            calendar.TrySetViewMode(CalendarViewMode.Day, animate: false);
        }

        void OnPainting(object sender, SKPaintSurfaceEventArgs e)
        {
            // The circle color comes from a BoxView named colorBox in the canvas's parent, or
            // black when no such view is found.
            var boxview = (sender as SKCanvasView).Parent.FindByName<BoxView>("colorBox");
            Color circleColor = boxview == null ? Color.Black : boxview.Color;

            var canvas = e.Surface.Canvas;
            canvas.Clear();

            var info = e.Info;
            // These use integer division, so a 120x60 surface gives a circle centered at (60, 30)
            // with radius 10, about a third of the height across.
            var radius = info.Height / 6;
            var xCenter = info.Width / 2;
            var yCenter = info.Height / 2;

            using var paint = new SkiaSharp.SKPaint()
            {
                IsAntialias = true,
                Style = SkiaSharp.SKPaintStyle.Fill,
                Color = circleColor.ToSKColor()
            };

            canvas.DrawCircle(xCenter, yCenter, radius, paint);
        }

        void calendar_SelectionChanged(object sender, Telerik.XamarinForms.Common.ValueChangedEventArgs<object> e)
        {
            (sender as RadCalendar).SelectedDate = Convert.ToDateTime(e.NewValue);
        }

        /// <summary>
        /// Moving the displayed date also selects that date, so selection follows navigation; the
        /// view model is then told, if one is bound.
        /// </summary>
        void calendar_DisplayDateChanged(object sender, Telerik.XamarinForms.Common.ValueChangedEventArgs<object> e)
        {
            (sender as RadCalendar).SelectedDate = Convert.ToDateTime(e.NewValue);
            (BindingContext as CalendarViewModel)?.DisplayDateChanged();
        }

        public void OnMore(object sender, EventArgs e)
        {
            var menuItem = ((MenuItem)sender);
            DisplayAlert("More Context Action", menuItem.CommandParameter + " more context action", "OK");
        }

        public void OnDelete(object sender, EventArgs e)
        {
            var menuitem = ((MenuItem)sender);
            DisplayAlert("Delete Context Action", menuitem.CommandParameter + " delete context action", "OK");
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            var viewModel = (CalendarViewModel)BindingContext;

            // A binding context whose type name contains Appointment is cast to Models.Appointment
            // and becomes the selection; any other context clears it.
            if (((Button)sender).BindingContext.GetType().ToString().Contains("Appointment"))
            {
                viewModel.SelectedAppointment = (Models.Appointment)((Button)sender).BindingContext;
            }
            else
            {
                viewModel.SelectedAppointment = null;
            }

            if (viewModel != null)
            {
                // Each click flips the drawer state, so the same button both opens and closes it.
                viewModel.SideDrawerOpen = !viewModel.SideDrawerOpen;
            }
        }
    }
}
