/*
 * Supplies the fixed list of More menu entries. Each entry links to a page by the class name that
 * nameof produces.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using InspirePhone.Interfaces;
using InspirePhone.Models;

namespace InspirePhone.Services
{
    public class MoreMenuItemService : IMoreMenuItemsService
    {
        public MoreMenuItemService()
        {
        }

        /// <summary>
        /// Builds a new list of seven items on every call and wraps it in a completed task, so
        /// nothing runs in the background. The returned order is the order written here, from
        /// Calendar first to My Private Notes last.
        /// </summary>
        public async Task<List<MoreMenuItem>> GetMoreMenuItemsAsync()
        {
            return await Task.FromResult(new List<MoreMenuItem>
            {
                new MoreMenuItem("Calendar", nameof(Views.CalendarPage)),
                new MoreMenuItem("Inspire team contacts", nameof(Views.ContactsPage)),
                new MoreMenuItem("Tips", nameof(Views.TipsPage)),
                new MoreMenuItem("Notification settings", nameof(Views.NotificationSettingsPage)),
                new MoreMenuItem("App tour", nameof(Views.OnboardingPage)),
                new MoreMenuItem("About", nameof(Views.AboutPage)),
                new MoreMenuItem("My Private Notes", nameof(Views.PrivateNotesPage))
            });

        }
    }
}
