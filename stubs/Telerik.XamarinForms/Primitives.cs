// Stand-in for Telerik UI for Xamarin's primitives (Telerik.XamarinForms.Primitives): RadSideDrawer and RadExpander
// hold their contents as logical children; what is open or expanded is a bindable property that the renderer stand-in
// reads and changes (two-way). Nothing is drawn or animated.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public enum SideDrawerLocation
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum SideDrawerTransitionType
    {
        SlideInOnTop,
        Push,
        Reveal
    }

    public class RadSideDrawer : View
    {
        public static readonly BindableProperty MainContentProperty = BindableProperty.Create(nameof(MainContent), typeof(View), typeof(RadSideDrawer), null,
            propertyChanged: (b, o, n) => ((RadSideDrawer)b).ReplaceLogicalChild(o, n));
        public static readonly BindableProperty DrawerContentProperty = BindableProperty.Create(nameof(DrawerContent), typeof(View), typeof(RadSideDrawer), null,
            propertyChanged: (b, o, n) => ((RadSideDrawer)b).ReplaceLogicalChild(o, n));
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(RadSideDrawer), false, BindingMode.TwoWay);
        public static readonly BindableProperty DrawerLengthProperty = BindableProperty.Create(nameof(DrawerLength), typeof(double), typeof(RadSideDrawer), 0d);
        public static readonly BindableProperty DrawerLocationProperty = BindableProperty.Create(nameof(DrawerLocation), typeof(SideDrawerLocation), typeof(RadSideDrawer), SideDrawerLocation.Left);
        public static readonly BindableProperty DrawerTransitionTypeProperty = BindableProperty.Create(nameof(DrawerTransitionType), typeof(SideDrawerTransitionType), typeof(RadSideDrawer), SideDrawerTransitionType.SlideInOnTop);

        public View MainContent { get => (View)GetValue(MainContentProperty); set => SetValue(MainContentProperty, value); }
        public View DrawerContent { get => (View)GetValue(DrawerContentProperty); set => SetValue(DrawerContentProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public double DrawerLength { get => (double)GetValue(DrawerLengthProperty); set => SetValue(DrawerLengthProperty, value); }
        public SideDrawerLocation DrawerLocation { get => (SideDrawerLocation)GetValue(DrawerLocationProperty); set => SetValue(DrawerLocationProperty, value); }
        public SideDrawerTransitionType DrawerTransitionType { get => (SideDrawerTransitionType)GetValue(DrawerTransitionTypeProperty); set => SetValue(DrawerTransitionTypeProperty, value); }
    }

    public enum ExpandCollapseIndicatorLocation
    {
        Start,
        End
    }

    public class RadExpander : View
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(ExpanderHeader), typeof(RadExpander), null,
            propertyChanged: (b, o, n) => ((RadExpander)b).ReplaceLogicalChild(o, n));
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(RadExpander), null,
            propertyChanged: (b, o, n) => ((RadExpander)b).ReplaceLogicalChild(o, n));
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(RadExpander), false, BindingMode.TwoWay);

        public ExpanderHeader Header { get => (ExpanderHeader)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }
    }

    // A tap on the header expands or collapses its expander, as on the device.
    public class ExpanderHeader : ContentView
    {
        public static readonly BindableProperty IndicatorFontSizeProperty = BindableProperty.Create(nameof(IndicatorFontSize), typeof(double), typeof(ExpanderHeader), 14d);
        public static readonly BindableProperty IndicatorLocationProperty = BindableProperty.Create(nameof(IndicatorLocation), typeof(ExpandCollapseIndicatorLocation), typeof(ExpanderHeader), ExpandCollapseIndicatorLocation.Start);

        public ExpanderHeader()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                if (Parent is RadExpander expander)
                {
                    expander.IsExpanded = !expander.IsExpanded;
                }
            }) });
        }

        public double IndicatorFontSize { get => (double)GetValue(IndicatorFontSizeProperty); set => SetValue(IndicatorFontSizeProperty, value); }
        public ExpandCollapseIndicatorLocation IndicatorLocation { get => (ExpandCollapseIndicatorLocation)GetValue(IndicatorLocationProperty); set => SetValue(IndicatorLocationProperty, value); }
    }
}
