/*
 * Pairs a menu title with the name of the target it links to.
 */
namespace InspirePhone.Models
{
    public class MoreMenuItem
    {
        public string Title { get; set; }

        public string LinkTo { get; set; }

        public MoreMenuItem(string title, string linkTo)
        {
            Title = title;
            LinkTo = linkTo;
        }
    }
}
