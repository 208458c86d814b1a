/*
 * Nests a target with a type and devices, and content with text and custom data. The lowercase,
 * underscored names serialize unchanged, for example as notification_target.
 */
namespace InspireShared.Models
{
    public class Notification
    {
        public Notification_Target notification_target { get; set; }
        public Notification_Content notification_content { get; set; }
    }

    public class Notification_Target
    {
        public string type { get; set; }
        public string[] devices { get; set; }
    }

    public class Notification_Content
    {
        public string name { get; set; }
        public string title { get; set; }
        public string body { get; set; }
        public string[] custom_data { get; set; }
    }
}
