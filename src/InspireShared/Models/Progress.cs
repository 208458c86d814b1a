/*
 * A progress card with colours, titles, comments and icon text, plus a list of ProgressIcon
 * entries. MetaNum is nullable, so it can be left empty.
 */
using System.Collections.Generic;

namespace InspireShared.Models
{
  public class Progress
    {
        public string BackgroundColor { get; set; }
        public string Title { get; set; }
        public string CommentTitle { get; set; }
        public string CommentBody { get; set; }
        public string IconText { get; set; }
        public string IconColor { get; set; }
        public int? MetaNum { get; set; }
        public string MetaText { get; set; }
        /// <summary>
        /// Values is null, not empty, until a list is assigned.
        /// </summary>
        public List<ProgressIcon> Values { get; set; }
    }

    public class ProgressIcon
    {
        public string IconText { get; set; }
        public string IconTextColor { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
    }
}
