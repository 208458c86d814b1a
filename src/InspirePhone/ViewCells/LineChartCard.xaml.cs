/*
 * When the native chart finishes loading, this cell styles it from other elements in its XAML:
 * colors from chartGrid and titleLabel, and axis ranges parsed from the text of minX, maxX, minY
 * and maxY.
 */
using System;
using InspirePhone.Controls;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LineChartCard : ViewCell
    {
        public LineChartCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender is cast to RadCartesianChart, so attaching this handler to any other control
        /// throws InvalidCastException.
        /// </summary>
        void Chart_OnNativeControlLoaded(object sender, EventArgs e)
        {
            var chart = (RadCartesianChart) sender;
            chart.BackgroundColor = chartGrid.BackgroundColor;

            // A single palette entry gives series a fill matching the background and a stroke
            // matching the title text.
            var palette = new ChartPalette();
            palette.Entries.Add(new PaletteEntry()
            {
                FillColor = chartGrid.BackgroundColor,
                StrokeColor = titleLabel.TextColor
            });
            chart.Palette = palette;

            chart.Grid = new CartesianChartGrid()
            {
                MajorLinesVisibility = GridLineVisibility.XY,
                MajorLineColor = titleLabel.TextColor,
                MajorLineThickness = 1
            };

            // double.Parse uses the current culture and throws if the text is not a number; with
            // MajorStep 1, a range of 0 to 5 gives a grid line at each whole unit.
            chart.HorizontalAxis = new NumericalAxis()
            {
                LineColor = Color.Transparent,
                Minimum = double.Parse(minX.Text),
                Maximum = double.Parse(maxX.Text),
                MajorStep = 1,
                RangeExtendDirection = NumericalAxisRangeExtendDirection.Both,
                ShowLabels = false
            };
            chart.VerticalAxis = new NumericalAxis()
            {
                LineColor = Color.Transparent,
                Minimum = double.Parse(minY.Text),
                Maximum = double.Parse(maxY.Text),
                MajorStep = 1,
                RangeExtendDirection = NumericalAxisRangeExtendDirection.Both,
                ShowLabels = false
            };
        }
    }
}
