/*
 * Builds the impersonate page with a filler box that expands into spare space; on iOS only, the
 * box stops expanding while the impersonate entry has focus and expands again when it loses focus.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImpersonatePage : ContentPage
    {
        public ImpersonatePage()
        {
            InitializeComponent();
            // Matches the unfocused state, so the page starts out as it looks after the entry
            // loses focus.
            boxViewFill.VerticalOptions = LayoutOptions.FillAndExpand;

            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                entryImpersonate.Focused += (sender, e) =>
                {
                    boxViewFill.VerticalOptions = LayoutOptions.Start;
                };
                entryImpersonate.Unfocused += (sender, e) =>
                {
                    boxViewFill.VerticalOptions = LayoutOptions.FillAndExpand;
                };
            }
        }
    }
}
