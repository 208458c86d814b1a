/*
 * Bundles what a bar chart card shows: colour, a title that can be bold, high and low level
 * labels, a comment with an icon, meta text and the categorical bars. Values feeds the bars,
 * MaxVerticalAxis is computed from it, and FontAttributeTitle turns the bold flag into a
 * Xamarin.Forms font setting.
 */
using System.Collections.Generic;
using System.Linq;
using InspireShared.Models;
using Xamarin.Forms;

namespace InspirePhone.Models
{
    public class BarChart : ObservableObject
    {
        public string Color { get; set; }
        public string Title { get; set; }
        public bool IsTitleBold { get; set; }
        public string HighLevel { get; set; }
        public string HighLevelText { get; set; }
        public string LowLevel { get; set; }
        public string LowLevelText { get; set; }
        public string Comment { get; set; }
        public string CommentIcon { get; set; }
        public string MetaNum { get; set; }
        public string MetaText { get; set; }
        /// <summary>
        /// The constructor does not set MaxX, so it stays 0 unless assigned afterwards.
        /// </summary>
        public int MaxX { get; set; }

        public FontAttributes FontAttributeTitle
        {
            get
            {
                FontAttributes font = FontAttributes.None;
                font = (IsTitleBold) ? FontAttributes.Bold : font;

                return font;
            }
        }

        /// <summary>
        /// The constructor always fills this with a single entry mapping "currentColor" to
        /// AppConstants.TEXT_COLOR.
        /// </summary>
        public Dictionary<string, string> IconTextColorMap { get; set; }

        public List<CategoricalData> Values { get; set; }

        /// <summary>
        /// Returns the largest bar value, or 0 for an empty list; for example, values 3, 7.5 and 2
        /// give 7.5. A null Values list throws here instead of returning 0.
        /// </summary>
        public double MaxVerticalAxis => Values.Any()
            ? Values.Max(c => c.Value) : 0;

        public BarChart(
            string color,
            string title,
            bool isTitleBold,
            string highLevel,
            string highLevelText,
            string lowLevel,
            string lowLevelText,
            string comment,
            string commentIcon,
            string metaNum,
            string metaText,
            List<CategoricalData> values
        )
        {
            Color = color;
            Title = title;
            IsTitleBold = isTitleBold;
            HighLevel = highLevel;
            HighLevelText = highLevelText;
            LowLevel = lowLevel;
            LowLevelText = lowLevelText;
            Comment = comment;
            CommentIcon = commentIcon;
            MetaNum = metaNum;
            MetaText = metaText;

            IconTextColorMap = new Dictionary<string, string> {
                { "currentColor", AppConstants.TEXT_COLOR }
            };

            // The list is stored by reference, so later changes to the caller's list show up in
            // the chart.
            Values = values;
        }

        public class CategoricalData
        {
            public object Category { get; set; }
            public double Value { get; set; }
        }
    }
}
