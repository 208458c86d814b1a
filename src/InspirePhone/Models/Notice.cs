/*
 * Message for the user with a type, priority, protocol and an optional viewing window set by
 * NoViewBefore and NoViewAfter.
 */
using System;

namespace InspirePhone.Models
{
    public class Notice
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public NoticeType Type { get; set; }
        public string TypeDetail { get; set; }
        public string Protocol { get; set; }
        public NoticePriority Priority { get; set; }
        public DateTime? NoViewBefore { get; set; }
        public DateTime? NoViewAfter { get; set; }
        public int TimesViewed { get; set; }
        public int SliderValue { get; set; }

        /// <summary>
        /// Optional arguments default to no window, NoticeType.None, NoticePriority.Low, and null
        /// detail and protocol.
        /// </summary>
        public Notice(int id, string title, string body, DateTime? noViewBefore = null, DateTime? noViewAfter = null, NoticeType type = NoticeType.None, string typeDetail = null, NoticePriority priority = NoticePriority.Low, string protocol = null)
        {
            Id = id;
            Title = title;
            Body = body;
            Type = type;
            TypeDetail = typeDetail;
            Protocol = protocol;
            Priority = priority;
            NoViewBefore = noViewBefore;
            NoViewAfter = noViewAfter;
            // Each new notice starts with a view count of 0 and a slider value of 5.
            TimesViewed = 0;
            SliderValue = 5;
        }
    }
}
