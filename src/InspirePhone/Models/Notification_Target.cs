/*
 * Holds a notification target's type and the device strings it is aimed at.
 */
namespace InspirePhone.Models
{
    public class Notification_Target
    {
        public string type { get; set; }
        public string[] devices { get; set; }
    }
}
