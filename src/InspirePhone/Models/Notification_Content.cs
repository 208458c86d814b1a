/*
 * Holds a notification's name, title, body and custom data strings.
 */
namespace InspirePhone.Models
{
    public class Notification_Content
    {
        public string name { get; set; }
        public string title { get; set; }
        public string body { get; set; }
        public string[] custom_data { get; set; }
    }
}
