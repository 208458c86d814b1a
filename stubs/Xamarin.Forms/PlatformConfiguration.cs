// Stand-in for Xamarin.Forms' platform-specifics (Xamarin.Forms.Core): On<Platform>() and the Android and iOS values
// the app sets. They are kept as attached properties; only a platform's renderer would act on them.
using Xamarin.Forms.PlatformConfiguration;

namespace Xamarin.Forms
{
    public interface IConfigPlatform
    {
    }

    public interface IPlatformElementConfiguration<out TPlatform, out TElement> where TPlatform : IConfigPlatform where TElement : Element
    {
        TElement Element { get; }
    }

    sealed class PlatformConfiguration<TPlatform, TElement> : IPlatformElementConfiguration<TPlatform, TElement>
        where TPlatform : IConfigPlatform where TElement : Element
    {
        public PlatformConfiguration(TElement element)
        {
            Element = element;
        }

        public TElement Element { get; }
    }

    public partial class Picker
    {
        public IPlatformElementConfiguration<T, Picker> On<T>() where T : IConfigPlatform
        {
            return new PlatformConfiguration<T, Picker>(this);
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class Android : IConfigPlatform
    {
    }

    public sealed class iOS : IConfigPlatform
    {
    }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    using FormsElement = Forms.Application;

    public enum WindowSoftInputModeAdjust
    {
        Pan,
        Resize,
        Unspecified
    }

    public static class Application
    {
        public static readonly BindableProperty WindowSoftInputModeAdjustProperty = BindableProperty.CreateAttached("WindowSoftInputModeAdjust",
            typeof(WindowSoftInputModeAdjust), typeof(FormsElement), WindowSoftInputModeAdjust.Pan);

        public static IPlatformElementConfiguration<Android, FormsElement> UseWindowSoftInputModeAdjust(
            this IPlatformElementConfiguration<Android, FormsElement> config, WindowSoftInputModeAdjust value)
        {
            config.Element.SetValue(WindowSoftInputModeAdjustProperty, value);
            return config;
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public enum UpdateMode
    {
        Immediately,
        WhenFinished
    }

    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.CreateAttached("UseSafeArea", typeof(bool), typeof(Forms.Page), false);
    }

    public static class Picker
    {
        public static readonly BindableProperty UpdateModeProperty = BindableProperty.CreateAttached("UpdateMode", typeof(UpdateMode), typeof(Forms.Picker),
            UpdateMode.Immediately);

        public static IPlatformElementConfiguration<iOS, Forms.Picker> SetUpdateMode(this IPlatformElementConfiguration<iOS, Forms.Picker> config, UpdateMode value)
        {
            config.Element.SetValue(UpdateModeProperty, value);
            return config;
        }
    }
}
