/*
 * A list cell whose slider snaps to whole numbers and shows the chosen number in bold, by matching
 * it to the grid column of a label and resetting every other label to the plain style.
 */
using System;

using Xamarin.Forms;
using InspirePhone.Views;

namespace InspirePhone.ViewCells
{
    public partial class SliderCard : ViewCell
    {
        public SliderCard()
        {
            InitializeComponent();
        }

        void TheSlider_ValueChanged(object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            int steps = 1;
            // Rounds to the nearest multiple of steps; with steps at 1, a drag to 2.6 becomes 3.
            double newStep = Math.Round(e.NewValue / steps) * steps;

            theSlider.Value = newStep;

            HighlightSelectedValue((int)newStep);
        }

        private void HighlightSelectedValue(int value)
        {
            foreach (View sliderLabel in sliderLabelsGrid.Children)
            {
                // A label's column index stands for its value, so at value 3 the column 3 label
                // turns bold.
                if (value == Grid.GetColumn(sliderLabel))
                {
                    sliderLabel.Style = sliderLabelsGrid.Resources["labelStyleBold"] as Style;
                }
                else
                {
                    sliderLabel.Style = sliderLabelsGrid.Resources["labelStyleNone"] as Style;
                }
            }
        }

    }
}
