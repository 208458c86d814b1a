using System.Collections.Generic;

namespace InspireShared.Models
{
    /// <summary>
    /// Model for bar chart card
    /// </summary>
    public class BarCharts
    {
        /// <summary>
        /// All the values that should go in the bar chart
        /// </summary>
        public List<CategoricalData> values;

        /// <summary>
        /// The color of the card
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// The charts title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The charts highlevel value, replaces YAxis if not empty
        /// </summary>
        public string HighLevelValue { get; set; }

        /// <summary>
        /// The charts lowlevel value, replaces XAxis if not empty
        /// </summary>
        public string LowLevelValue { get; set; }

        /// <summary>
        /// The comment title
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// The comment's icon text
        /// </summary>
        public string CommentIconText { get; set; }

        /// <summary>
        /// The card's stat number
        /// </summary>
        public string MetaNum { get; set; }

        /// <summary>
        /// The card's stat text
        /// </summary>
        public string MetaText { get; set; }
    }

    /// <summary>
    /// The values that go in the bar chart
    /// </summary>
    public class CategoricalData
    {
        /// <summary>
        /// An enum or string representation, WHICH IS VISIBLE
        /// </summary>
        public object Category { get; set; }
        /// <summary>
        /// Height of the bar in the chart
        /// </summary>
        public double Value { get; set; }
    }
}
