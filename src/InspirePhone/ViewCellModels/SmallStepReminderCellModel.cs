/*
 * Backs the small-step reminder card, which has two links. The first navigates to its action page
 * with no parameters. The second marks the card remind-me-later on the server, sets RemindMeLater
 * and starts the cell's transition.
 */
using InspirePhone.Behaviors;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.Models;
using Newtonsoft.Json;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace InspirePhone.ViewCellModels
{
    internal class SmallStepReminderCellModel : DailyTaskCellModel, ICellModelFactory
    {
        public SmallStepReminderCellModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, localDbService, apiService) { }

        public string Title { get; set; }
        public string Link1Text { get; set; }
        public string Link1Action { get; set; }
        public Command Link1Command { get; set; }
        public string Link2Text { get; set; }
        public string Link2Action { get; set; }
        public Command Link2Command { get; set; }


        public void PopulateCellModel(object datasource)
        {
            // There is no try/catch here. A datasource of another type throws InvalidCastException
            // to the caller, and a null one throws on the first field read.
            SmallStepReminder item = (SmallStepReminder)datasource;

            Title = item.Title;
            Link1Text = item.Link1Text;
            Link1Action = item.Link1Action;
            Link2Text = item.Link2Text;
            Link2Action = item.Link2Action;

            Link1Command = new Command(async () =>
            {
                await _navigationService.NavigateAsync(Link1Action, null, false, animated: true);
            });

            Link2Command = new Command(async () =>
            {
                await RemindMe();
            });
        }
        /// <summary>
        /// The server call is awaited first, so RemindMeLater and the transition change only after
        /// it returns without throwing.
        /// </summary>
        private async Task RemindMe()
        {
            await MarkTaskRemindMeLater();
            RemindMeLater = true;
            TransitionState = TransitionViewBehavior.TransitionState.Begin;
        }
    }
}
