/*
 * Holds the display and content definition of one item, entirely as strings apart from its ID. It
 * carries a title, body and up to three titled lines, of which only the first also has a value. It
 * defines up to three buttons and read-more, reschedule and remind-later links, each as a text and
 * action pair. It also holds validation pattern and message, unit and coding fields, advice texts
 * for normal, abnormal and other results, and schedule, test or exam and follow-up texts.
 */
namespace InspireShared.SimsModels
{
    public class MhapItems
    {
        #region Public Properties

        public int ID { get; set; }

        public string Prefix { get; set; }

        public string Title { get; set; }

        public string DetailAction { get; set; }

        /// <summary>
        /// The pattern and ValidationMessage are kept together, so an item that validates input
        /// also carries the message to show.
        /// </summary>
        public string RegExpression { get; set; }

        public string ValidationMessage { get; set; }

        public string Body { get; set; }

        public string Line1Title { get; set; }

        public string Line1Body { get; set; }

        /// <summary>
        /// Only the first line has a value field; lines two and three hold just a title and body.
        /// </summary>
        public string Line1Value { get; set; }

        public string Line2Title { get; set; }

        public string Line2Body { get; set; }

        public string Line3Title { get; set; }

        public string Line3Body { get; set; }

        /// <summary>
        /// Each button is a text plus action pair, and an item may fill any of the three.
        /// </summary>
        public string Button1Text { get; set; }

        public string Button1Action { get; set; }

        public string Button2Text { get; set; }

        public string Button2Action { get; set; }

        public string Button3Text { get; set; }

        public string Button3Action { get; set; }

        public string UnitOfMeasure { get; set; }

        public string CodeSystem { get; set; }

        public string CodeValue { get; set; }

        /// <summary>
        /// Three separate advice texts let an item give different advice for normal, abnormal and
        /// other results.
        /// </summary>
        public string AdviceNormal { get; set; }

        public string AdviceAbnormal { get; set; }

        public string AdviceOther { get; set; }

        public string ItemType { get; set; }

        /// <summary>
        /// IsAnnual and the priority below are strings, not bool or number, so readers compare
        /// their text to use them.
        /// </summary>
        public string IsAnnual { get; set; }

        public string ScheduleTitle { get; set; }

        public string ScheduleBody { get; set; }

        public string TestExamTitle { get; set; }

        public string TestExamBody { get; set; }

        public string TestExamPriority { get; set; }

        public string FollowUpTitle { get; set; }

        public string IconType { get; set; }

        public string ReadMoreText { get; set; }

        public string ReadMoreAction { get; set; }

        public string RescheduleApptText { get; set; }

        public string RescheduleApptAction { get; set; }

        public string RemindMeLaterText { get; set; }

        public string RemindMeLaterAction { get; set; }

        public string CompletedColor { get; set; }

        #endregion
    }
}
