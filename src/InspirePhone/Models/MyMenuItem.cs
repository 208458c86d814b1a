/*
 * Menu entry keyed by a MenuPage value, with title, icon, link target and flags for modal display,
 * animation and a separator. By default it has no icon, is not modal, is animated and has no
 * separator.
 */
namespace InspirePhone.Models
{
    public class MyMenuItem : ObservableObject
    {
        public MenuPage Id { get; set; }
        public string Title { get; set; }
        public string IconSource { get; set; }
        public string LinkTo { get; set; }
        /// <summary>
        /// AsModalPage is nullable, so null is a third state beside true and false.
        /// </summary>
        public bool? AsModalPage { get; set; }
        public bool Animate { get; set; }
        public bool ShowSeparator { get; set; }

        public MyMenuItem(MenuPage id, string title, string linkTo, string iconSource = "", bool? asModalPage = false, bool animate = true, bool showSeparator = false)
        {
            Id = id;
            Title = title;
            LinkTo = linkTo;
            IconSource = iconSource;
            AsModalPage = asModalPage;
            Animate = animate;
            ShowSeparator = showSeparator;
        }
    }
}
