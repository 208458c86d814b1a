namespace InspireShared.Models
{
    /// <summary>
    /// Model for Completed home card
    /// </summary>
    public class Completed
    {
        /// <summary>
        /// The image text
        /// </summary>
        public string IconText { get; set; }
        /// <summary>
        /// The card body
        /// </summary>
        public string Body { get; set; }
        /// <summary>
        /// The image icon color as hex code
        /// </summary>
        public string IconColor { get; set; }
        /// <summary>
        /// The color of the card when 'completed'
        /// </summary>
        public string CompletedColor { get; set; }
    }
}
