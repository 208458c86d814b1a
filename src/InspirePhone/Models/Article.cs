/*
 * Content item for an article view: title, lead, body, icon and picture sources, and a published
 * string, all set once by the constructor. Although it derives from ObservableObject, its
 * auto-properties raise no change events.
 */
namespace InspirePhone.Models
{
    public class Article : ObservableObject
    {
        public string Title { get; set; }
        public string Lead { get; set; }
        public string Body { get; set; }
        public string IconSource { get; set; }
        public string PictureSource { get; set; }
        public string Published { get; set; }

        public Article(string title, string lead, string body, string iconSource, string pictureSource, string published)
        {
            Title = title;
            Lead = lead;
            Body = body;
            IconSource = iconSource;
            PictureSource = pictureSource;
            Published = published;
        }
    }
}
