// Stand-in for Telerik UI for Xamarin's chart (Telerik.XamarinForms.Chart): RadCartesianChart with its axes, grid,
// palette, annotations and series. Series and annotations are the chart's logical children, so a series' ItemsSource
// binds to the chart's context; a data-point binding reads each point's value from its item. Nothing is drawn: the
// renderer stand-in reads the points and raises NativeControlLoaded when it shows the chart.
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public abstract class DataPointBinding
    {
        public abstract object GetValue(object instance);
    }

    public class PropertyNameDataPointBinding : DataPointBinding
    {
        public string PropertyName { get; set; }

        public override object GetValue(object instance)
        {
            return instance?.GetType().GetProperty(PropertyName)?.GetValue(instance);
        }
    }

    public abstract class ChartSeries : Element
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    }

    public abstract class CartesianSeries : ChartSeries
    {
    }

    public abstract class CategoricalSeries : CartesianSeries
    {
        public static readonly BindableProperty ValueBindingProperty = BindableProperty.Create(nameof(ValueBinding), typeof(DataPointBinding), typeof(CategoricalSeries));
        public static readonly BindableProperty CategoryBindingProperty = BindableProperty.Create(nameof(CategoryBinding), typeof(DataPointBinding), typeof(CategoricalSeries));

        public DataPointBinding ValueBinding { get => (DataPointBinding)GetValue(ValueBindingProperty); set => SetValue(ValueBindingProperty, value); }
        public DataPointBinding CategoryBinding { get => (DataPointBinding)GetValue(CategoryBindingProperty); set => SetValue(CategoryBindingProperty, value); }
    }

    public class BarSeries : CategoricalSeries
    {
    }

    public class ScatterPointSeries : CartesianSeries
    {
        public static readonly BindableProperty XValueBindingProperty = BindableProperty.Create(nameof(XValueBinding), typeof(DataPointBinding), typeof(ScatterPointSeries));
        public static readonly BindableProperty YValueBindingProperty = BindableProperty.Create(nameof(YValueBinding), typeof(DataPointBinding), typeof(ScatterPointSeries));

        public DataPointBinding XValueBinding { get => (DataPointBinding)GetValue(XValueBindingProperty); set => SetValue(XValueBindingProperty, value); }
        public DataPointBinding YValueBinding { get => (DataPointBinding)GetValue(YValueBindingProperty); set => SetValue(YValueBindingProperty, value); }
    }

    public class ScatterSplineSeries : ScatterPointSeries
    {
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(ScatterSplineSeries), Color.Default);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(ScatterSplineSeries), 2d);

        public Color Stroke { get => (Color)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public enum NumericalAxisRangeExtendDirection
    {
        None,
        Positive,
        Negative,
        Both
    }

    public abstract class CartesianAxis : Element
    {
        public static readonly BindableProperty LineColorProperty = BindableProperty.Create(nameof(LineColor), typeof(Color), typeof(CartesianAxis), Color.Default);
        public static readonly BindableProperty ShowLabelsProperty = BindableProperty.Create(nameof(ShowLabels), typeof(bool), typeof(CartesianAxis), true);

        public Color LineColor { get => (Color)GetValue(LineColorProperty); set => SetValue(LineColorProperty, value); }
        public bool ShowLabels { get => (bool)GetValue(ShowLabelsProperty); set => SetValue(ShowLabelsProperty, value); }
    }

    public class CategoricalAxis : CartesianAxis
    {
    }

    public class NumericalAxis : CartesianAxis
    {
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(NumericalAxis), 0d);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(NumericalAxis), 0d);
        public static readonly BindableProperty MajorStepProperty = BindableProperty.Create(nameof(MajorStep), typeof(double), typeof(NumericalAxis), 0d);
        public static readonly BindableProperty RangeExtendDirectionProperty = BindableProperty.Create(nameof(RangeExtendDirection), typeof(NumericalAxisRangeExtendDirection),
            typeof(NumericalAxis), NumericalAxisRangeExtendDirection.Both);

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double MajorStep { get => (double)GetValue(MajorStepProperty); set => SetValue(MajorStepProperty, value); }
        public NumericalAxisRangeExtendDirection RangeExtendDirection { get => (NumericalAxisRangeExtendDirection)GetValue(RangeExtendDirectionProperty); set => SetValue(RangeExtendDirectionProperty, value); }
    }

    public enum GridLineVisibility
    {
        None,
        X,
        Y,
        XY
    }

    public class CartesianChartGrid : Element
    {
        public static readonly BindableProperty MajorLineColorProperty = BindableProperty.Create(nameof(MajorLineColor), typeof(Color), typeof(CartesianChartGrid), Color.Default);
        public static readonly BindableProperty MajorLineThicknessProperty = BindableProperty.Create(nameof(MajorLineThickness), typeof(double), typeof(CartesianChartGrid), 1d);
        public static readonly BindableProperty MajorLinesVisibilityProperty = BindableProperty.Create(nameof(MajorLinesVisibility), typeof(GridLineVisibility), typeof(CartesianChartGrid), GridLineVisibility.None);

        public Color MajorLineColor { get => (Color)GetValue(MajorLineColorProperty); set => SetValue(MajorLineColorProperty, value); }
        public double MajorLineThickness { get => (double)GetValue(MajorLineThicknessProperty); set => SetValue(MajorLineThicknessProperty, value); }
        public GridLineVisibility MajorLinesVisibility { get => (GridLineVisibility)GetValue(MajorLinesVisibilityProperty); set => SetValue(MajorLinesVisibilityProperty, value); }
    }

    public class PaletteEntry
    {
        public Color FillColor { get; set; }
        public Color StrokeColor { get; set; }
    }

    public class ChartPalette
    {
        public List<PaletteEntry> Entries { get; } = new List<PaletteEntry>();
    }

    public abstract class CartesianChartAnnotation : Element
    {
    }

    public class CartesianGridLineAnnotation : CartesianChartAnnotation
    {
        public static readonly BindableProperty AxisProperty = BindableProperty.Create(nameof(Axis), typeof(CartesianAxis), typeof(CartesianGridLineAnnotation));
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(CartesianGridLineAnnotation));
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(CartesianGridLineAnnotation), Color.Default);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(CartesianGridLineAnnotation), 1d);

        public CartesianAxis Axis { get => (CartesianAxis)GetValue(AxisProperty); set => SetValue(AxisProperty, value); }
        public object Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public Color Stroke { get => (Color)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public class RadCartesianChart : View
    {
        public static readonly BindableProperty HorizontalAxisProperty = BindableProperty.Create(nameof(HorizontalAxis), typeof(CartesianAxis), typeof(RadCartesianChart));
        public static readonly BindableProperty VerticalAxisProperty = BindableProperty.Create(nameof(VerticalAxis), typeof(CartesianAxis), typeof(RadCartesianChart));
        public static readonly BindableProperty GridProperty = BindableProperty.Create(nameof(Grid), typeof(CartesianChartGrid), typeof(RadCartesianChart));
        public static readonly BindableProperty PaletteProperty = BindableProperty.Create(nameof(Palette), typeof(ChartPalette), typeof(RadCartesianChart));

        public RadCartesianChart()
        {
            Series = new ElementCollection<CartesianSeries>(this);
            Annotations = new ElementCollection<CartesianChartAnnotation>(this);
        }

        public CartesianAxis HorizontalAxis { get => (CartesianAxis)GetValue(HorizontalAxisProperty); set => SetValue(HorizontalAxisProperty, value); }
        public CartesianAxis VerticalAxis { get => (CartesianAxis)GetValue(VerticalAxisProperty); set => SetValue(VerticalAxisProperty, value); }
        public CartesianChartGrid Grid { get => (CartesianChartGrid)GetValue(GridProperty); set => SetValue(GridProperty, value); }
        public ChartPalette Palette { get => (ChartPalette)GetValue(PaletteProperty); set => SetValue(PaletteProperty, value); }
        public IList<CartesianSeries> Series { get; }
        public IList<CartesianChartAnnotation> Annotations { get; }

        public event EventHandler NativeControlLoaded;

        // The renderer's side: the native chart has been made for this view.
        public void SendNativeControlLoaded()
        {
            NativeControlLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
