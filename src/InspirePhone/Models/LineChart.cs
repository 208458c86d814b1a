/*
 * Carries the data for a scatter chart card: background colour, a title that can be bold, fixed X
 * and Y axis bounds, a comment block with an optional icon, optional meta number and text, and the
 * plotted points. The computed properties turn stored flags into Xamarin.Forms values for
 * bindings. HasMeta and HasCommentNoMeta are always opposite, so exactly one of them is true.
 */
using System;
using System.Collections.Generic;
using InspireShared.Models;
using Xamarin.Forms;

namespace InspirePhone.Models
{
    public class LineChart : ObservableObject
    {
        public string BackgroundColor { get; set; }
        public string Title { get; set; }
        public bool IsTitleBold { get; set; }
        /// <summary>
        /// Axis bounds are whole numbers, while the points themselves hold doubles.
        /// </summary>
        public int MinX { get; set; }
        public int MaxX { get; set; }
        public int MinY { get; set; }
        public int MaxY { get; set; }
        public string CommentTitle { get; set; }
        public string Comment { get; set; }
        public bool IsCommentBold { get; set; }
        public string CommentIcon { get; set; }
        public int? MetaNum { get; set; }
        public string MetaText { get; set; }
        /// <summary>
        /// MajorLinesVisibility is kept as a string and is not parsed here.
        /// </summary>
        public string MajorLinesVisibility { get; set; }

        public FontAttributes FontAttributeTitle
        {
            get
            {
                FontAttributes font = FontAttributes.None;
                font = (IsTitleBold) ? FontAttributes.Bold : font;

                return font;
            }
        }

        public FontAttributes FontAttributeComment
        {
            get
            {
                FontAttributes font = FontAttributes.None;
                font = (IsCommentBold) ? FontAttributes.Bold : font;

                return font;
            }
        }

        /// <summary>
        /// True only when MetaText has characters. MetaNum is ignored, so a number with null or
        /// empty text still counts as no meta.
        /// </summary>
        public bool HasMeta
        {
            get
            {
                return !String.IsNullOrEmpty(MetaText);
            }
        }

        /// <summary>
        /// Always the negation of HasMeta. It does not look at Comment, so it is true even when
        /// Comment is empty.
        /// </summary>
        public bool HasCommentNoMeta
        {
            get
            {
                return !HasMeta;
            }
        }

        /// <summary>
        /// The constructor fills this with one entry mapping "currentColor" to
        /// AppConstants.TEXT_COLOR.
        /// </summary>
        public Dictionary<string, string> CommentIconTextColorMap { get; set; }

        public List<NumericalData> ScatterValues { get; set; }

        public LineChart(
            string backgroundColor,
            string title,
            bool isTitleBold,
            int minX,
            int maxX,
            int minY,
            int maxY,
            string commentTitle,
            string comment,
            bool isCommentBold,
            string commentIcon,
            int? metaNum,
            string metaText,
            string majorLinesVisibility,
            List<NumericalData> values
        )
        {
            BackgroundColor = backgroundColor;
            Title = title;
            IsTitleBold = isTitleBold;
            MinX = minX;
            MaxX = maxX;
            MinY = minY;
            MaxY = maxY;
            CommentTitle = commentTitle;
            Comment = comment;
            IsCommentBold = isCommentBold;
            CommentIcon = commentIcon;
            MetaNum = metaNum;
            MetaText = metaText;
            MajorLinesVisibility = majorLinesVisibility;
            // values is stored by reference as ScatterValues, not copied.
            ScatterValues = values;

            CommentIconTextColorMap = new Dictionary<string, string> {
                { "currentColor", AppConstants.TEXT_COLOR }
            };
        }

        public class NumericalData
        {
            public double XValue { get; set; }
            public double YValue { get; set; }
        }
    }
}
