namespace InspireShared.Models
{
    /// <summary>
    /// Model for Calendar Reminder home card
    /// </summary>
    public class CalendarReminder
    {
        /// <summary>
        /// The revelant day of the month
        /// </summary>
        public string DayText { get; set; }
        /// <summary>
        /// The high-lighted text color of the day
        /// </summary>
        public string DayTextColor { get; set; }
        /// <summary>
        /// The relevant month
        /// </summary>
        public string MonthText { get; set; }
        /// <summary>
        /// The card header
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// The card body
        /// </summary>
        public string Body { get; set; }
    }
}
