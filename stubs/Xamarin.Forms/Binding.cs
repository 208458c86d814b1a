// Stand-in for Xamarin.Forms' bindings (Xamarin.Forms.Core): Binding with path (dots and indexers), mode, converter
// and parameter, string format and source, and the expression that keeps one target property in step with its source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter converter = null, string stringFormat = null)
        {
            self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
        }
    }

    // One binding applied to one target property; watches every object along the path for changes.
    sealed class BindingExpression
    {
        readonly BindableObject target;
        readonly BindableProperty property;
        readonly List<Action> unwatch = new List<Action>();
        readonly string[] parts;
        object context;
        bool applying;

        public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
        {
            this.target = target;
            this.property = property;
            Binding = binding;
            string path = (binding.Path ?? "").Trim();
            parts = path.Length == 0 || path == Binding.SelfPath ? new string[0] : path.Replace("[", ".[").TrimStart('.').Split('.');
        }

        public Binding Binding { get; }

        public BindingMode Mode => Binding.Mode == BindingMode.Default ? property.DefaultBindingMode : Binding.Mode;

        public void Apply(object newContext)
        {
            context = newContext;
            Detach();
            if (Mode == BindingMode.OneWayToSource)
            {
                UpdateSource();
                return;
            }
            bool found = TryResolve(Mode != BindingMode.OneTime, parts.Length, out object value);
            if (found)
            {
                if (Binding.Converter != null)
                {
                    value = Binding.Converter.Convert(value, property.ReturnType, Binding.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                if (value == null)
                {
                    value = Binding.TargetNullValue;
                }
                else if (Binding.StringFormat != null)
                {
                    value = string.Format(Binding.StringFormat, value);
                }
            }
            else
            {
                value = Binding.FallbackValue ?? property.DefaultValue;
            }
            if (!TypeConversion.TryConvert(value, property.ReturnType, out value))
            {
                return;
            }
            applying = true;
            try
            {
                target.SetValueCore(property, value, false);
            }
            finally
            {
                applying = false;
            }
        }

        // The path's value on the given source, as a one-off (a picker's item text).
        internal object Evaluate(object source)
        {
            context = source;
            return TryResolve(false, parts.Length, out object value) ? value : null;
        }

        public void UpdateSource()
        {
            if (applying || (Mode != BindingMode.TwoWay && Mode != BindingMode.OneWayToSource) || parts.Length == 0
                || !TryResolve(false, parts.Length - 1, out object owner) || owner == null)
            {
                return;
            }
            string part = parts[parts.Length - 1];
            object value = target.GetValue(property);
            PropertyInfo info = FindMember(owner, part, out object index);
            if (info == null || !info.CanWrite)
            {
                return;
            }
            if (Binding.Converter != null)
            {
                value = Binding.Converter.ConvertBack(value, info.PropertyType, Binding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (TypeConversion.TryConvert(value, info.PropertyType, out value))
            {
                info.SetValue(owner, value, index == null ? null : new[] { index });
            }
        }

        public void Detach()
        {
            foreach (Action action in unwatch)
            {
                action();
            }
            unwatch.Clear();
        }

        bool TryResolve(bool watch, int count, out object current)
        {
            current = Binding.Source ?? context;
            for (int i = 0; i < count; i++)
            {
                if (current == null)
                {
                    return false;
                }
                if (watch)
                {
                    Watch(current, parts[i]);
                }
                PropertyInfo info = FindMember(current, parts[i], out object index);
                if (info == null)
                {
                    if (index is int position && current is IList list)
                    {
                        if (position < 0 || position >= list.Count)
                        {
                            return false;
                        }
                        current = list[position];
                        continue;
                    }
                    return false;
                }
                try
                {
                    current = info.GetValue(current, index == null ? null : new[] { index });
                }
                catch (TargetInvocationException)
                {
                    return false;
                }
            }
            return true;
        }

        static PropertyInfo FindMember(object owner, string part, out object index)
        {
            index = null;
            if (!part.StartsWith("["))
            {
                return Xaml.XamlLoader.FindProperty(owner.GetType(), part) ?? FindInInterfaces(owner.GetType(), part);
            }
            string key = part.Trim('[', ']');
            if (owner is IList && int.TryParse(key, out int number))
            {
                index = number;
                return null;
            }
            foreach (PropertyInfo info in owner.GetType().GetProperties())
            {
                ParameterInfo[] parameters = info.GetIndexParameters();
                if (parameters.Length == 1 && TypeConversion.TryConvert(key, parameters[0].ParameterType, out index))
                {
                    return info;
                }
            }
            return null;
        }

        static PropertyInfo FindInInterfaces(Type type, string name)
        {
            foreach (Type face in type.GetInterfaces())
            {
                PropertyInfo info = face.GetProperty(name);
                if (info != null)
                {
                    return info;
                }
            }
            return null;
        }

        void Watch(object current, string part)
        {
            if (current is INotifyPropertyChanged notifier)
            {
                PropertyChangedEventHandler handler = (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == part || part.StartsWith("[") && e.PropertyName.StartsWith("Item"))
                    {
                        Apply(context);
                    }
                };
                notifier.PropertyChanged += handler;
                unwatch.Add(() => notifier.PropertyChanged -= handler);
            }
            if (part.StartsWith("[") && current is INotifyCollectionChanged collection)
            {
                NotifyCollectionChangedEventHandler handler = (s, e) => Apply(context);
                collection.CollectionChanged += handler;
                unwatch.Add(() => collection.CollectionChanged -= handler);
            }
        }
    }
}
