/*
 * A list cell with a bar chart whose vertical axis is replaced, once the native chart control
 * loads, by a numeric axis bounded by numbers read from two text elements in the cell's markup.
 */
using System;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarChartCard : ViewCell
    {
        public BarChartCard()
        {
            InitializeComponent();
        }

        void Chart_OnNativeControlLoaded(object sender, EventArgs e)
        {
            // Convert.ToInt32 gives 0 for null text and throws on text that is not a whole number,
            // so the labels must already hold integers when this handler runs.
            this.chart.VerticalAxis = new NumericalAxis() 
            { Maximum = Convert.ToInt32(highLevelValue.Text),
                Minimum = Convert.ToInt32(lowLevelValue.Text),
                ShowLabels = true,
            };
        }
    }
}
