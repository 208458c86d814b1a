// Stand-in for FFImageLoading (FFImageLoading.Forms, FFImageLoading.Svg.Forms): CachedImage and SvgCachedImage are
// views whose Source names the image (a file such as "tab_add.svg", or an address); nothing is loaded, cached or
// drawn. CachedImageRenderer.Init is the device's set-up call.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        // Registers the renderer on a device: there is no renderer here.
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
