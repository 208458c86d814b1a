/*
 * Wraps a gauge, an icon image and a tappable box declared in XAML, exposing bindable properties
 * that forward values into those named children. Each property's change callback pushes the new
 * value onward: color and value go to the gauge's second indicator, IconText to the image source
 * and ButtonCommand to a tap recognizer on StudyBox. Callbacks run only when a value changes, so
 * until a property is set the children keep what the XAML gives them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Controls
{
    public partial class StudyProgressGage : ContentView
    {
        public static readonly BindableProperty IndicatorColorProperty =
        BindableProperty.Create(nameof(IndicatorColor), typeof(Color), typeof(StudyProgressGage), Color.Black, BindingMode.TwoWay, propertyChanged: IndicatorColorPropertyChanged);

        public static readonly BindableProperty IndicatorValueProperty =
        BindableProperty.Create(nameof(IndicatorValue), typeof(double), typeof(StudyProgressGage), 0.0, BindingMode.TwoWay, propertyChanged: IndicatorValuePropertyChanged);

        public static readonly BindableProperty IconTextProperty =
        BindableProperty.Create(nameof(IconText), typeof(string), typeof(StudyProgressGage), "", BindingMode.TwoWay, propertyChanged: IconTextPropertyChanged);

        public static readonly BindableProperty ButtonCommandProperty =
        BindableProperty.Create(nameof(ButtonCommand), typeof(Command), typeof(StudyProgressGage), null, BindingMode.TwoWay, propertyChanged: ButtonCommandPropertyChanged);

        public StudyProgressGage()
        {
            InitializeComponent();
        }

        public Color IndicatorColor
        {
            get => (Color)GetValue(IndicatorColorProperty);
            set => SetValue(IndicatorColorProperty, value);
        }

        private static void IndicatorColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Indicators[1] must be a GaugeBarIndicator in the XAML or this cast fails; both color
            // and value target that second indicator.
            StudyProgressGage control = (StudyProgressGage)bindable;
            ((Telerik.XamarinForms.DataVisualization.Gauges.GaugeBarIndicator)control.gauge.Indicators[1]).Fill = (Color)newValue;
        }

        public double IndicatorValue
        {
            get => (double)GetValue(IndicatorValueProperty);
            set => SetValue(IndicatorValueProperty, value);
        }

        private static void IndicatorValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            StudyProgressGage control = (StudyProgressGage)bindable;
            ((Telerik.XamarinForms.DataVisualization.Gauges.GaugeBarIndicator)control.gauge.Indicators[1]).Value = (double)newValue;
        }

        public string IconText
        {
            get => (string)GetValue(IconTextProperty);
            set => SetValue(IconTextProperty, value);
        }

        private static void IconTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            StudyProgressGage control = (StudyProgressGage)bindable;
            // The string converts implicitly to an ImageSource for the icon image.
            control.IndicatorIcon.Source = newValue.ToString();
        }

        public Command ButtonCommand
        {
            get => (Command)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        private static void ButtonCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            StudyProgressGage control = (StudyProgressGage)bindable;
            // Clearing first keeps a single tap recognizer on StudyBox however often the command
            // changes, and also drops any recognizers declared in XAML.
            control.StudyBox.GestureRecognizers.Clear();
            TapGestureRecognizer tapRecognizer = new TapGestureRecognizer();
            // A null command still installs a recognizer, which then does nothing when tapped.
            tapRecognizer.Command = (Command)newValue;

            control.StudyBox.GestureRecognizers.Add(tapRecognizer);
        }
    }
}
