// Stand-in for Xamarin.Forms.Xaml's markup extensions and their services (Xamarin.Forms.Xaml): {Binding},
// {StaticResource}, {x:Static}, {x:Null}, {x:Reference}, {OnPlatform}, OnPlatform<T>, and the interfaces that custom
// extensions (such as Prism's NavigateTo) implement.
using System;
using System.Reflection;

[assembly: Xamarin.Forms.XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms")]
[assembly: Xamarin.Forms.XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms.Xaml")]
[assembly: Xamarin.Forms.XmlnsDefinition("http://schemas.microsoft.com/winfx/2009/xaml", "Xamarin.Forms.Xaml")]

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute
    {
        public XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace)
        {
            XmlNamespace = xmlNamespace;
            ClrNamespace = clrNamespace;
        }

        public string XmlNamespace { get; }
        public string ClrNamespace { get; }
    }

    public class OnPlatform<T>
    {
        public T Android { get; set; }
        public T iOS { get; set; }
        public T Default { get; set; }

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            return Device.RuntimePlatform == Device.Android ? onPlatform.Android : Device.RuntimePlatform == Device.iOS ? onPlatform.iOS : onPlatform.Default;
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IProvideValueTarget
    {
        object TargetObject { get; }
        object TargetProperty { get; }
    }

    public interface IRootObjectProvider
    {
        object RootObject { get; }
    }

    public interface IReferenceProvider
    {
        object FindByName(string name);
    }

    public interface IXamlTypeResolver
    {
        Type Resolve(string qualifiedTypeName);
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [ContentProperty(nameof(Path))]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = Binding.SelfPath;
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string StringFormat { get; set; }
        public object Source { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source)
            {
                TargetNullValue = TargetNullValue,
                FallbackValue = FallbackValue
            };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    [ContentProperty(nameof(Key))]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (serviceProvider.GetService(typeof(XamlContext)) is XamlContext context && context.TryFindResource(Key, out object value))
            {
                return value;
            }
            throw new XamlParseException($"StaticResource not found for key {Key}");
        }
    }

    [ContentProperty(nameof(Member))]
    public sealed class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            int dot = Member.LastIndexOf('.');
            var resolver = (IXamlTypeResolver)serviceProvider.GetService(typeof(IXamlTypeResolver));
            Type type = resolver.Resolve(Member.Substring(0, dot));
            string name = Member.Substring(dot + 1);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            PropertyInfo property = type.GetProperty(name, flags);
            FieldInfo field = type.GetField(name, flags);
            if (property == null && field == null)
            {
                throw new XamlParseException($"No static member found for {Member}");
            }
            return property != null ? property.GetValue(null) : field.GetValue(null);
        }
    }

    public sealed class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }
    }

    [ContentProperty(nameof(Name))]
    public sealed class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var provider = (IReferenceProvider)serviceProvider.GetService(typeof(IReferenceProvider));
            return provider.FindByName(Name) ?? throw new XamlParseException($"Can not find the object referenced by `{Name}`");
        }
    }

    public sealed class OnPlatformExtension : IMarkupExtension
    {
        public string Android { get; set; }
        public string iOS { get; set; }
        public string Default { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            object value = Device.RuntimePlatform == Device.Android ? Android : Device.RuntimePlatform == Device.iOS ? iOS : null;
            object property = ((IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget))).TargetProperty;
            Type type = (property as BindableProperty)?.ReturnType ?? (property as PropertyInfo)?.PropertyType;
            value = value ?? Default;
            return value == null && type.IsValueType ? Activator.CreateInstance(type) : TypeConversion.ConvertTo(value, type);
        }
    }
}
