// Stand-in for Telerik UI for Xamarin's gauges (Telerik.XamarinForms.DataVisualization.Gauges): RadRadialGauge with
// its axis and its indicators (logical children) as bindable values; nothing is drawn.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataVisualization.Gauges
{
    public abstract class GaugeAxis : Element
    {
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(GaugeAxis), 0d);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(GaugeAxis), 100d);
        public static readonly BindableProperty ShowLabelsProperty = BindableProperty.Create(nameof(ShowLabels), typeof(bool), typeof(GaugeAxis), true);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(GaugeAxis), 1d);

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public bool ShowLabels { get => (bool)GetValue(ShowLabelsProperty); set => SetValue(ShowLabelsProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public class GaugeLinearAxis : GaugeAxis
    {
    }

    public abstract class GaugeIndicator : Element
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(GaugeIndicator), 0d);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(double), typeof(GaugeIndicator), 0d);

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
    }

    public enum GaugeBarIndicatorCap
    {
        Flat,
        Oval
    }

    public class GaugeBarIndicator : GaugeIndicator
    {
        public static readonly BindableProperty FillProperty = BindableProperty.Create(nameof(Fill), typeof(Color), typeof(GaugeBarIndicator), Color.Default);
        public static readonly BindableProperty StartThicknessProperty = BindableProperty.Create(nameof(StartThickness), typeof(double), typeof(GaugeBarIndicator), 1d);
        public static readonly BindableProperty EndThicknessProperty = BindableProperty.Create(nameof(EndThickness), typeof(double), typeof(GaugeBarIndicator), 1d);
        public static readonly BindableProperty EndCapProperty = BindableProperty.Create(nameof(EndCap), typeof(GaugeBarIndicatorCap), typeof(GaugeBarIndicator), GaugeBarIndicatorCap.Flat);

        public Color Fill { get => (Color)GetValue(FillProperty); set => SetValue(FillProperty, value); }
        public double StartThickness { get => (double)GetValue(StartThicknessProperty); set => SetValue(StartThicknessProperty, value); }
        public double EndThickness { get => (double)GetValue(EndThicknessProperty); set => SetValue(EndThicknessProperty, value); }
        public GaugeBarIndicatorCap EndCap { get => (GaugeBarIndicatorCap)GetValue(EndCapProperty); set => SetValue(EndCapProperty, value); }
    }

    public class RadRadialGauge : View
    {
        public static readonly BindableProperty AxisProperty = BindableProperty.Create(nameof(Axis), typeof(GaugeAxis), typeof(RadRadialGauge));
        public static readonly BindableProperty AxisRadiusFactorProperty = BindableProperty.Create(nameof(AxisRadiusFactor), typeof(double), typeof(RadRadialGauge), 1d);
        public static readonly BindableProperty StartAngleProperty = BindableProperty.Create(nameof(StartAngle), typeof(double), typeof(RadRadialGauge), 0d);
        public static readonly BindableProperty SweepAngleProperty = BindableProperty.Create(nameof(SweepAngle), typeof(double), typeof(RadRadialGauge), 360d);

        public RadRadialGauge()
        {
            Indicators = new ElementCollection<GaugeIndicator>(this);
        }

        public GaugeAxis Axis { get => (GaugeAxis)GetValue(AxisProperty); set => SetValue(AxisProperty, value); }
        public double AxisRadiusFactor { get => (double)GetValue(AxisRadiusFactorProperty); set => SetValue(AxisRadiusFactorProperty, value); }
        public double StartAngle { get => (double)GetValue(StartAngleProperty); set => SetValue(StartAngleProperty, value); }
        public double SweepAngle { get => (double)GetValue(SweepAngleProperty); set => SetValue(SweepAngleProperty, value); }
        public IList<GaugeIndicator> Indicators { get; }
    }
}
