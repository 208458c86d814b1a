/*
 * Gives an Entry a fixed highlight background while its text is null or empty, otherwise the
 * default background.
 */
using Xamarin.Forms;

namespace InspirePhone.Triggers
{
    public class RequiredTrigger : TriggerAction<Entry>
    {
        protected override void Invoke(Entry sender)
        {
            sender.BackgroundColor = (string.IsNullOrEmpty(sender.Text)) ? Color.FromHex("#FFCDD2") : Color.Default;

        }
    }
}
