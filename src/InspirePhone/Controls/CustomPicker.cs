using Xamarin.Forms;

namespace InspirePhone.Controls
{
    /// <summary>
    /// A Picker with an image (a drawable's name) that the Android renderer draws at its end.
    /// </summary>
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomPicker), string.Empty);

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }
    }
}
