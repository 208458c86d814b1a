/*
 * Snaps a XAML slider to whole-number positions by rounding each new value and writing it back.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoodSliderPage : ContentPage
    {
        public MoodSliderPage()
        {
            InitializeComponent();
        }

        void TheSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            var step = 1;
            // Math.Round rounds midpoints to even, so 2.6 becomes 3 and 2.5 becomes 2.
            var newStep = System.Math.Round(e.NewValue / step);
            theSlider.Value = newStep * step;
        }
    }
}
