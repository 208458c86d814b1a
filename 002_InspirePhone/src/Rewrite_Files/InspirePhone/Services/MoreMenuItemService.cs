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

        public async Task<List<MoreMenuItem>> GetMoreMenuItemsAsync()
        {
            return await Task.FromResult(new List<MoreMenuItem>
            {
                new MoreMenuItem("Calendar", nameof(Views.Controls.CalendarPage)),
                new MoreMenuItem("Inspire team contacts", nameof(Views.Controls.ContactsPage)),
                new MoreMenuItem("Tips", nameof(Views.Controls.TipsPage)),
                new MoreMenuItem("Notification settings", nameof(Views.Controls.NotificationSettingsPage)),
                new MoreMenuItem("App tour", nameof(Views.OnboardingPage)),
                new MoreMenuItem("About", nameof(Views.Controls.AboutPage)),
                new MoreMenuItem("My Private Notes", nameof(Views.Controls.PrivateNotesPage))
            });

        }
    }
}
