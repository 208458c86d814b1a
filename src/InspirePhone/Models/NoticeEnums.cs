/*
 * Notice priority and type; each one sets None as zero, the default value.
 */
namespace InspirePhone.Models
{
    public enum NoticePriority { None = 0, Low, Medium, High, Urgent }

    public enum NoticeType { None = 0, Announcement, Appointment, Article, Test }
}
