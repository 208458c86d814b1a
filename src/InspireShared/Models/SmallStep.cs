/*
 * SmallStep holds one card's icon, text, single link and card index. LinkVisible defaults to false
 * until set. SmallStepReminder holds a title and two text/action link pairs.
 */
namespace InspireShared.Models
{
    public class SmallStep
    {
        public string IconText { get; set; }
        public string IconColor { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string LinkText { get; set; }
        public string LinkAction { get; set; }
        public bool LinkVisible { get; set; }
        public int CardIndex { get; set; }
    }

    public class SmallStepReminder
    {
        public string Title { get; set; }
        public string Link1Text { get; set; }
        public string Link1Action { get; set; }
        public string Link2Text { get; set; }
        public string Link2Action { get; set; }
    }
}
