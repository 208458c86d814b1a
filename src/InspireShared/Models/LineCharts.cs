using System.Collections.Generic;

namespace InspireShared.Models
{
    /// <summary>
    /// Model for line chart card
    /// </summary>
    public class LineCharts
    {
        /// <summary>
        /// All the values that should go in the chart
        /// </summary>
        public List<NumericalData> values;
        
        /// <summary>
        /// Color of the card
        /// </summary>
        public string BackgroundColor { get; set; }
        /// <summary>
        /// Charts title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Comment title
        /// </summary>
        public string CommentTitle { get; set; }
        /// <summary>
        /// Comment body
        /// </summary>
        public string CommentBody { get; set; }
        /// <summary>
        /// Comment icon text
        /// </summary>
        public string CommentIconText { get; set; }
        /// <summary>
        /// Card stat number
        /// </summary>
        public string MetaNum { get; set; }
        /// <summary>
        /// Card stat text
        /// </summary>
        public string MetaText { get; set; }
        /// <summary>
        /// Minimum X value, used for graphs color
        /// </summary>
        public int MinXValue { get; set; }
        /// <summary>
        /// Maximum X value, used for graphs color
        /// </summary>
        public int MaxXValue { get; set; }
        /// <summary>
        /// Minimum Y value, used for graphs color
        /// </summary>
        public int MinYValue { get; set; }
        /// <summary>
        /// Maximum Y value, used for graphs color
        /// </summary>
        public int MaxYValue { get; set; }
        /// <summary>
        /// Major lines visability
        /// </summary>
        public string MajorLinesVisablilty { get; set; }
    }

    /// <summary>
    /// The values that go in the line chart
    /// </summary>
    public class NumericalData
    {
        /// <summary>
        /// X aixs data
        /// </summary>
        public double XValue { get; set; }
        /// <summary>
        /// Y aixs data
        /// </summary>
        public double YValue { get; set; }
    }
}
