/*
 * Menu destinations, with None as zero, which is the default for an unset value.
 */
using Xamarin.Forms;

namespace InspirePhone.Models
{
    public enum MenuPage
    {
        None = 0,
        Today,
        Articles,
        Medications,
        Settings
    }
}
