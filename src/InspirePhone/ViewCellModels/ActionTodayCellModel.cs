/*
 * Turns one ActionToday record into a home-screen card with an optional icon, a title, a body, a
 * read-more link and up to three link buttons. PopulateCellModel copies the record's fields, works
 * out which parts show, and builds the commands. A link button either marks the task as
 * remind-me-later or navigates to the action it names. Task identity (SetsId, AppointmentId,
 * MhapItemId, DailyTaskCardName) and the completed and transition state come from the
 * DailyTaskCellModel base, so these must be set for navigation to carry them.
 */
using System;
using System.Threading.Tasks;
using InspireData.Home;
using InspirePhone.Behaviors;
using InspirePhone.Interfaces;
using InspireShared.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.ViewCellModels
{
    internal class ActionTodayCellModel : DailyTaskCellModel, ICellModelFactory
    {
        /// <summary>
        /// A button counts as the remind-me-later button only when its text equals this exactly,
        /// with case and spacing as here.
        /// </summary>
        public const string RemindMeLaterButton = "Remind me later";
        /// <summary>
        /// Thickness(20, 5) gives 20 left and right and 5 top and bottom; PopulateCellModel raises
        /// the vertical part to 17 when no icon is shown.
        /// </summary>
        public Thickness TitleMargin { get; set; } = new Thickness(20, 5);
        public ActionTodayCellModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(
            navigationService, localDbService, apiService)
        {
            
        }
        public string IconText { get; set; }
        public string IconColor { get; set; }
        public bool IconVisible { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string  ReadMoreText { get; set; }

        public string  ReadMoreAction { get; set; }
        public Command ReadMoreCommand { get; set; }
        public string Link1Text { get; set; }
        public string Link1Action { get; set; }
        public Command Link1Command { get; set; }
        public string Link2Text { get; set; }
        public string Link2Action { get; set; }
        public Command Link2Command { get; set; }
        public bool Link2Visible { get; set; }
        public string Link3Text { get; set; }
        public string Link3Action { get; set; }
        public Command Link3Command { get; set; }
        public bool Link3Visible { get; set; }
        public string CompletedColor { get; set; }
        /// <summary>
        /// Once the base marks the task completed, the link buttons are disabled.
        /// </summary>
        public bool IsButtonEnabled => !IsCompleted;
        /// <summary>
        /// Only Alert cards show the read-more link.
        /// </summary>
        public bool IsReadMoreVisible => CardType == DailyTaskCardType.Alert;
          public void PopulateCellModel(object datasource)
        {
            try
            {
                ActionToday items = (ActionToday)datasource;
                IconText = items.IconText;
                IconColor = items.IconColor;
                // The icon shows only when the record has icon text; whitespace-only text still
                // counts as an icon here.
                IconVisible = !String.IsNullOrEmpty(IconText);
                Title = items.Title;
                Body = items.Body;
                ReadMoreText = items.ReadMoreText;
                ReadMoreAction = items.ReadMoreAction;
                Link1Text = items.Link1Text;
                Link1Action = items.Link1Action;
                Link2Text = items.Link2Text;
                Link2Action = items.Link2Action;
                Link3Text = items.Link3Text;
                Link3Action = items.Link3Action;
                // Links 2 and 3 are optional: they show only when their text has some
                // non-whitespace character. Link 1 has no visibility flag.
                Link2Visible = !String.IsNullOrWhiteSpace(Link2Text);
                Link3Visible = !String.IsNullOrWhiteSpace(Link3Text);
                CompletedColor = items.CompletedColor;
                ReadMoreCommand = new Command(async () => await ReadMore());
                // The remind-me-later choice is fixed from the label text here, so a label such as
                // "Remind me later" on link 1 makes that button defer the task instead of
                // navigating.
                Link1Command = new Command(async () => await AddActionButton(Link1Action, Link1Text == RemindMeLaterButton));
                // Link 2's command is built only when the link is visible, so a hidden link 2
                // keeps whatever command it had before. Links 1 and 3 always get one.
                if(Link2Visible)Link2Command = new Command(async () => await AddActionButton(Link2Action, Link2Text == RemindMeLaterButton));
                Link3Command = new Command(async () => await AddActionButton(Link3Action, Link3Text == RemindMeLaterButton));
                // Without an icon, the extra top and bottom margin takes up the icon's space.
                if (!IconVisible)
                {
                    TitleMargin = new Thickness(20,17);
                }
                
            }
            catch (Exception e)
            {
               
            }
        }

        /// <summary>
        /// actionButton is the navigation target and is used only when remindMeLater is false.
        /// </summary>
        private async Task AddActionButton(string actionButton, bool remindMeLater)
        {
            if (remindMeLater)
            {
                // The task is marked through the base first, and only then does the card set
                // RemindMeLater and begin its transition.
                await MarkTaskRemindMeLater();
                RemindMeLater = true;
                TransitionState = TransitionViewBehavior.TransitionState.Begin;
            }
            else
            {
                // These keys are what the page at actionButton receives. "navigatefrom" is always
                // "HomePage".
                var navParam = new NavigationParameters
                {
                    {
                        "setsId", SetsId
                    },
                    {
                        "fhirId", AppointmentId
                    },
                    {
                        "mhapItemId", MhapItemId
                    },
                    { 
                        "cardName", DailyTaskCardName
                    },
                    {
                        "navigatefrom", "HomePage"
                    },
                    
                };
                await _navigationService.NavigateAsync(actionButton, navParam);
            }
        }

        private async Task ReadMore()
        {
            // ReadMoreAction goes unchanged into NavigateAsync as the target, with no parameters.
            await _navigationService.NavigateAsync(ReadMoreAction);
        }
    }
}
