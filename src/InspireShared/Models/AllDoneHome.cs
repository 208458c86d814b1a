namespace InspireShared.Models
{
    /// <summary>
    /// Model for end home card
    /// </summary>
    public class AllDoneHome
    {
        /// <summary>
        /// The image text
        /// </summary>
        public string IconText { get; set; }

        /// <summary>
        /// The card title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The card body
        /// </summary>
        public string Body { get; set; }
    }
}
