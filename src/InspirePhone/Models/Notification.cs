/*
 * Groups a notification's target and its content into one object.
 */
namespace InspirePhone.Models
{
    public class Notification
    {
        public Notification_Target notification_target { get; set; }
        public Notification_Content notification_content { get; set; }
    }
}
