using System;
using System.Collections.Generic;
using CarouselView.FormsPlugin.Abstractions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.Input;
using Xunit;

namespace InspirePhone.Tests
{
    // The rules of the UI libraries' stand-ins that the app's pages rest on.
    public class UiLibraryTests
    {
        [Fact]
        public void PopupsStackAndPopTheLastPushed()
        {
            var first = new PopupPage();
            var second = new PopupPage();
            PopupNavigation.Instance.PushAsync(first);
            PopupNavigation.Instance.PushAsync(second);
            Assert.Equal(new[] { first, second }, PopupNavigation.Instance.PopupStack);

            Assert.True(PopupNavigation.Instance.PopAsync(true).IsCompletedSuccessfully);
            Assert.Equal(new[] { first }, PopupNavigation.Instance.PopupStack);
            PopupNavigation.Instance.PopAsync(true);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.IsType<InvalidOperationException>(PopupNavigation.Instance.PopAsync(true).Exception.InnerException);
        }

        [Fact]
        public void CarouselRaisesPositionSelectedForEachNewPosition()
        {
            var carousel = new CarouselViewControl { ItemsSource = new[] { "a", "b", "c" } };
            var selected = new List<int>();
            carousel.PositionSelected += (sender, e) => selected.Add(e.NewValue);

            carousel.Position = 2;
            carousel.Position = 2;
            carousel.Position = 0;
            Assert.Equal(new[] { 2, 0 }, selected);
        }

        [Fact]
        public void CalendarShowsTheMonthOfADateSelectedOutsideIt()
        {
            var calendar = new RadCalendar { DisplayDate = new DateTime(2024, 5, 1) };
            var shown = new List<object>();
            calendar.DisplayDateChanged += (sender, e) => shown.Add(e.NewValue);

            calendar.SelectedDate = new DateTime(2024, 5, 20);
            Assert.Empty(shown);
            calendar.SelectedDate = new DateTime(2024, 7, 3);
            Assert.Equal(new object[] { new DateTime(2024, 7, 3) }, shown);
            Assert.Equal(new DateTime(2024, 7, 3), calendar.DisplayDate);
        }
    }
}
