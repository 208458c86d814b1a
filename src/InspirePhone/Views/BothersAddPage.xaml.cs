/*
 * Loads the page from XAML and, on iOS only, switches a filler box between filling to the bottom
 * and sitting at the top as the custom editor gains and loses focus.
 */
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BothersAddPage
    {
        public BothersAddPage()
        {
            // Must run first, because it creates boxViewFill and editorCustomBothers.
            InitializeComponent();

            //iOS的坑，如果物理键盘曾经弹出过，即使不弹出键盘，editorCustomBothers也会捕获Focused事件，会把boxViewFill设为垂直居顶，无法填充至底部
            boxViewFill.VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;

            // Other platforms keep the fill-to-bottom layout set above.
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                editorCustomBothers.Focused += (sender, e) =>
                {
                    boxViewFill.VerticalOptions = Xamarin.Forms.LayoutOptions.Start;
                };

                editorCustomBothers.Unfocused += (sender, e) =>
                {
                    // Focus leaving restores the fill-to-bottom layout.
                    boxViewFill.VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;
                };
            }
        }
    }
}
