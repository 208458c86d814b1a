/*
 * Base view model for daily-task cards. It holds the injected services, the card's identity and
 * state, and two server calls that subclasses run when the user acts. TransitionState is the only
 * property here that goes through SetProperty. Subclasses set it to Begin after a call to start
 * the cell's transition.
 */
using InspirePhone.Behaviors;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;
using System;
using System.Threading.Tasks;

namespace InspirePhone.ViewCellModels
{
    internal class DailyTaskCellModel : ObservableObject
    {
        protected readonly INavigationService _navigationService;
        protected readonly ILocalDbService _localDbService;
        protected readonly IApiService _apiService;

        private TransitionViewBehavior.TransitionState transitionState;

        public DailyTaskCellModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService)
        {
            _navigationService = navigationService;
            _localDbService = localDbService;
            _apiService = apiService;
        }

        public string DailyTaskCardName  { get; set; }
        public InspireData.Home.DailyTaskCardType CardType { get; set; }
        public bool IsCompleted { get; set; }
        public bool RemindMeLater { get; set; }
        public int SetsId { get; set; }
        public int MhapItemId { get; set; }
        public int? AppointmentId { get; set; }
        public DateTime CompletedDate { get; set; }

        public TransitionViewBehavior.TransitionState TransitionState
        {
            get { return transitionState; }
            set { SetProperty(ref transitionState, value); }
        }

        protected async Task MarkTaskCompleted()
        {
            // Sends a PUT with an empty body naming the case and card, with completed=True. It
            // then records the card name in the session as the completed daily task.
            await JsonToObject<string>.PutAsync(_apiService, $"home/patient/dailyTaskCardCompleted/{App.CaseId}?cardName={DailyTaskCardName}&completed={true.ToString()}", "");

            SessionHelper.DailyTaskCompleted = DailyTaskCardName;
        }

        protected async Task MarkTaskRemindMeLater()
        {
            // Also records the card name as DailyTaskCompleted, the same session value that the
            // completion call sets.
            await JsonToObject<string>.PutAsync(_apiService, $"/home/patient/remindMeLater/{App.CaseId}?cardName={DailyTaskCardName}&remindMeLater={true.ToString()}", "");

            SessionHelper.DailyTaskCompleted = DailyTaskCardName;
        }
    }
}
