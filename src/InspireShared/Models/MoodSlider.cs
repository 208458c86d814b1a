/*
 * Plain string display text, link, colour and entry-page values for a mood slider. None of them
 * has a default.
 */
namespace InspireShared.Models
{
  public class MoodSlider
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string SliderLeftText { get; set; }
        public string SliderRightText { get; set; }
        public string LinkText { get; set; }
        public string LinkAction { get; set; }
        public string CompletedColor { get; set; }
        public string MoodEntryPage { get; set; }
    }
}
