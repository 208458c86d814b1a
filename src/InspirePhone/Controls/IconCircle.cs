using Xamarin.Forms;

namespace InspirePhone.Controls
{
    /// <summary>
    /// An icon on a coloured circle.
    /// </summary>
    public class IconCircle : ContentView
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(IconCircle), null,
            propertyChanged: (bindable, oldValue, newValue) => ((IconCircle)bindable).icon.Source = (ImageSource)newValue);

        public static readonly BindableProperty CircleColorProperty = BindableProperty.Create(nameof(CircleColor), typeof(Color), typeof(IconCircle), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((IconCircle)bindable).circle.BackgroundColor = (Color)newValue);

        private readonly Image icon;
        private readonly Frame circle;

        public IconCircle()
        {
            icon = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            circle = new Frame
            {
                CornerRadius = 25,
                HasShadow = false,
                Padding = new Thickness(10),
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Content = icon
            };
            Content = circle;
        }

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Color CircleColor
        {
            get => (Color)GetValue(CircleColorProperty);
            set => SetValue(CircleColorProperty, value);
        }
    }
}
