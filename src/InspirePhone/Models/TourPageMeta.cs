/*
 * Holds the content and layout settings of one onboarding tour page: picture, texts, page number,
 * dot indicator image, image aspect and horizontal layout.
 */
using Xamarin.Forms;

namespace InspirePhone.Models
{
    public class TourPageMeta
    {
        public string Picture { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string ButtonText { get; set; }
        public int PageNumber { get; set; }
        public string OnboardingDotsImageSource { get; set; }
        public Aspect AspectRatio { get; set; }
        public LayoutOptions HorizontalOpt { get; set; }
    }
}
