using System;

namespace InspireShared.Models
{
    /// <summary>
    /// Model for Action Today card
    /// </summary>
    public class ActionToday
    {
        /// <summary>
        /// The image icon color as hex code
        /// </summary>
        public string IconColor { get; set; }

        /// <summary>
        /// The card's date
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

        /// <summary>
        /// The card's link
        /// </summary>
        public string ReadMoreText { get; set; }
        /// <summary>
        /// Action paired with ReadMoreText. The two strings are set separately, and nothing here
        /// keeps them in step.
        /// </summary>
        public string ReadMoreAction { get; set; }

        /// <summary>
        /// The card's first link
        /// </summary>
        public string Link1Text { get; set; }
        /// <summary>
        /// Action for Link1Text. It is set separately from the text, so set both together.
        /// </summary>
        public string Link1Action { get; set; }

        /// <summary>
        /// The card's second link
        /// </summary>
        public string Link2Text { get; set; }
        /// <summary>
        /// Action for Link2Text. It is set separately from the text, so set both together.
        /// </summary>
        public string Link2Action { get; set; }

        /// <summary>
        /// The card's third link
        /// </summary>
        public string Link3Text { get; set; }
        /// <summary>
        /// Action for Link3Text. It is set separately from the text, so set both together.
        /// </summary>
        public string Link3Action { get; set; }

        /// <summary>
        /// If the home card is completed
        /// </summary>
        public string CompletedColor { get; set; }
    }
}
