/*
 * Models a progress card made of a title, a row of ProgressIcon items, a comment block and
 * optional meta values. The card turns its bold flags and title alignment string into
 * Xamarin.Forms values for binding. Each ProgressIcon keeps its own colour map and reports whether
 * it has a title or a body. Foreground colours arrive as strings and go into currentColor maps
 * instead of being parsed.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace InspirePhone.Models
{
    public class Progress : ObservableObject
    {
        public string BackgroundColor { get; set; }
        public string Title { get; set; }
        public bool IsTitleBold { get; set; }
        public string TitleHorizontalAlign { get; set; }
        public List<ProgressIcon> Values { get; set; }
        public string CommentTitle { get; set; }
        public string Comment { get; set; }
        public bool IsCommentBold { get; set; }
        public string CommentIcon { get; set; }
        /// <summary>
        /// The icon background colour is stored directly, while the icon foreground colour lives
        /// only in CommentIconTextColorMap.
        /// </summary>
        public string CommentIconBackgroundColor { get; set; }
        public int? MetaNum { get; set; }
        public string MetaText { get; set; }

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

        public TextAlignment TextAlignHorizontalTitle
        {
            get
            {
                // Only the exact, case-sensitive strings Start, Center and End are recognised.
                // Anything else, including null or "center", falls back to Center.
                switch (TitleHorizontalAlign)
                {
                    case "Start":
                        return TextAlignment.Start;
                    case "Center":
                        return TextAlignment.Center;
                    case "End":
                        return TextAlignment.End;
                    default:
                        return TextAlignment.Center;
                }
            }
        }

        /// <summary>
        /// True only when MetaText is non-empty; MetaNum on its own does not count.
        /// </summary>
        public bool HasMeta
        {
            get
            {
                return !String.IsNullOrEmpty(MetaText);
            }
        }

        /// <summary>
        /// Always the opposite of HasMeta and independent of Comment.
        /// </summary>
        public bool HasCommentNoMeta
        {
            get
            {
                return !HasMeta;
            }
        }

        public Progress(
            string backgroundColor, 
            string title, 
            bool isTitleBold, 
            string titleHorizontalAlign,
            List<ProgressIcon> values,
            string commentTitle,
            string comment,
            bool isCommentBold,
            string commentIcon,
            string commentIconColor,
            string commentIconBackgroundColor,
            int? metaNum,
            string metaText
        )
        {
            BackgroundColor = backgroundColor;
            Title = title;
            IsTitleBold = isTitleBold;
            TitleHorizontalAlign = titleHorizontalAlign;
            // Values is copied into a new list, so later changes to the caller's list do not
            // affect the card. A null values argument throws here.
            Values = new List<ProgressIcon>(values);
            CommentTitle = commentTitle;
            Comment = comment;
            IsCommentBold = isCommentBold;
            CommentIcon = commentIcon;
            CommentIconBackgroundColor = commentIconBackgroundColor;
            MetaNum = metaNum;
            MetaText = metaText;

            // commentIconColor is not kept as its own property; it appears only as the
            // currentColor entry of this map.
            CommentIconTextColorMap = new Dictionary<string, string> {
                { "currentColor", commentIconColor }
            };
        }

        public Dictionary<string, string> CommentIconTextColorMap { get; set; }
    }

    /// <summary>
    /// One icon in a progress row, with its colours, margin, scale and optional title and body
    /// text.
    /// </summary>
    public class ProgressIcon : ObservableObject
    {
        public string Icon { get; set; }
        public Dictionary<string, string> IconTextColorMap { get; set; }
        public string IconBackgroundColor { get; set; }
        public int IconMargin { get; set; }
        public double IconScale { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }

        public ProgressIcon(
            string icon,
            string iconColor,
            string iconBackgroundColor,
            int iconMargin,
            double iconScale,
            string title,
            string body
        )
        {
            Icon = icon;
            IconBackgroundColor = iconBackgroundColor;
            IconMargin = iconMargin;
            IconScale = iconScale;
            Title = title;
            Body = body;

            // iconColor is stored only as the currentColor entry, the same way as the card's
            // comment icon.
            IconTextColorMap = new Dictionary<string, string> {
                { "currentColor", iconColor }
            };
        }

        /// <summary>
        /// HasTitle and HasBody are true only for non-empty strings, so an empty Title or Body
        /// reads as absent.
        /// </summary>
        public bool HasTitle {
            get
            {
                return !String.IsNullOrEmpty(Title);
            }
        }

        public bool HasBody
        {
            get
            {
                return !String.IsNullOrEmpty(Body);
            }
        }
    }
}
