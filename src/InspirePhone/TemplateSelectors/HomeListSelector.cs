/*
 * Maps each home-screen card model to the view cell that renders it. The ten card templates are
 * built once in the constructor. The same instances are then returned for every matching item, so
 * a list reuses one template per card type. Selection looks only at the card's Type value.
 */
using InspirePhone.ViewCells;
using InspireShared.Models;
using System;
using Xamarin.Forms;

namespace InspirePhone.TemplateSelectors
{
    public class HomeListSelector : DataTemplateSelector
    {
        readonly DataTemplate actionToday;
        readonly DataTemplate barChart;
        readonly DataTemplate calendarReminder;
        readonly DataTemplate challengeTip;
        readonly DataTemplate completed;
        readonly DataTemplate lineChart;
        readonly DataTemplate progress;
        readonly DataTemplate sliderInfo;
        readonly DataTemplate smallStepReminder;
        readonly DataTemplate allDoneHome;

        /// <summary>
        /// Templates are created here rather than on each call, so repeated selection returns the
        /// same template object for a given card type.
        /// </summary>
        public HomeListSelector()
        {
            actionToday = new DataTemplate(typeof(ActionTodayCard));
            barChart = new DataTemplate(typeof(BarChartCard));
            calendarReminder = new DataTemplate(typeof(CalendarReminderCard));
            challengeTip = new DataTemplate(typeof(ChallengeTipCard));
            completed = new DataTemplate(typeof(CompletedCard));
            lineChart = new DataTemplate(typeof(LineChartCard));
            progress = new DataTemplate(typeof(ProgressCard));
            sliderInfo = new DataTemplate(typeof(SliderCard));
            smallStepReminder = new DataTemplate(typeof(SmallStepReminderCard));
            allDoneHome = new DataTemplate(typeof(AllDoneHomeCard));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items that are not a HomeCard get no template (null) rather than an exception.
            if (!(item is HomeCard vm))
                return null;

            // The checks are independent equality tests, so their order does not change the
            // result.
            if (vm.Type == HomeCard.CellType.ActionToday)
                return actionToday;
            if (vm.Type == HomeCard.CellType.BarChart)
                return barChart;
            if (vm.Type == HomeCard.CellType.CompletedCard)
                return completed;
            if (vm.Type == HomeCard.CellType.CalendarReminder)
                return calendarReminder;
            if (vm.Type == HomeCard.CellType.ChallengeTip)
                return challengeTip;
            if (vm.Type == HomeCard.CellType.LineChart)
                return lineChart;
            if (vm.Type == HomeCard.CellType.Progress)
                return progress;
            if (vm.Type == HomeCard.CellType.Slider)
                return sliderInfo;
            if (vm.Type == HomeCard.CellType.SmallStepReminder)
                return smallStepReminder;
            if (vm.Type == HomeCard.CellType.AllDoneHome)
                return allDoneHome;

            // A HomeCard whose Type matches none of the ten cases throws, naming the item
            // argument.
            throw new ArgumentOutOfRangeException(nameof(item));
        }
    }
}
