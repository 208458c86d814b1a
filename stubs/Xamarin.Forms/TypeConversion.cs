// Stand-in for Xamarin.Forms' type converters (Xamarin.Forms.Core): turns XAML literals and bound values into the
// property's type (colors, thickness, enums, numbers, grid lengths, named font sizes, layout options, image sources).
using System;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    static class TypeConversion
    {
        public static object ConvertTo(object value, Type type)
        {
            if (!TryConvert(value, type, out object result))
            {
                throw new InvalidCastException($"Cannot convert '{value}' to {type.Name}");
            }
            return result;
        }

        public static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (type == null || type == typeof(object) || type.IsInstanceOfType(value))
            {
                return true;
            }
            if (value == null)
            {
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string text)
            {
                try
                {
                    if (TryParse(text.Trim(), type, out result))
                    {
                        return true;
                    }
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                }
            }
            MethodInfo implicitOperator = FindImplicit(type, value.GetType(), type) ?? FindImplicit(value.GetType(), value.GetType(), type);
            if (implicitOperator != null)
            {
                result = implicitOperator.Invoke(null, new[] { value });
                return true;
            }
            try
            {
                if (type.IsEnum && value is IConvertible)
                {
                    result = Enum.ToObject(type, value);
                    return true;
                }
                if (type == typeof(string))
                {
                    result = value.ToString();
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    result = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
            }
            result = null;
            return false;
        }

        static MethodInfo FindImplicit(Type owner, Type from, Type to)
        {
            foreach (MethodInfo method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (method.Name == "op_Implicit" && method.ReturnType == to && method.GetParameters()[0].ParameterType.IsAssignableFrom(from))
                {
                    return method;
                }
            }
            return null;
        }

        static bool TryParse(string text, Type type, out object result)
        {
            result = null;
            CultureInfo invariant = CultureInfo.InvariantCulture;
            if (type.IsEnum)
            {
                return Enum.TryParse(type, text, true, out result);
            }
            if (type == typeof(bool) && bool.TryParse(text, out bool flag))
            {
                result = flag;
            }
            else if (type == typeof(double))
            {
                result = double.TryParse(text, NumberStyles.Float, invariant, out double number) ? number
                    : Enum.TryParse(text, out NamedSize size) ? Device.GetNamedSize(size, typeof(Label)) : (object)null;
            }
            else if (type.IsPrimitive && type != typeof(bool) && type != typeof(char))
            {
                result = Convert.ChangeType(text, type, invariant);
            }
            else if (type == typeof(Color) && text.StartsWith("#"))
            {
                result = Color.FromHex(text);
            }
            else if (type == typeof(Thickness))
            {
                double[] n = Array.ConvertAll(text.Split(','), p => double.Parse(p, invariant));
                result = n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            else if (type == typeof(GridLength) && !text.Equals("Auto", StringComparison.OrdinalIgnoreCase))
            {
                result = text.EndsWith("*")
                    ? new GridLength(text.Length == 1 ? 1 : double.Parse(text.TrimEnd('*'), invariant), GridUnitType.Star)
                    : new GridLength(double.Parse(text, invariant));
            }
            else if (type == typeof(TimeSpan) && TimeSpan.TryParse(text, invariant, out TimeSpan time))
            {
                result = time;
            }
            else if (type == typeof(DateTime) && DateTime.TryParse(text, invariant, DateTimeStyles.None, out DateTime date))
            {
                result = date;
            }
            else if (type == typeof(Uri))
            {
                result = new Uri(text, UriKind.RelativeOrAbsolute);
            }
            if (result == null)
            {
                // Named values: Color.White, LayoutOptions.FillAndExpand, Keyboard.Numeric, GridLength.Auto ...
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase;
                FieldInfo field = type.GetField(text, flags);
                PropertyInfo property = type.GetProperty(text, flags);
                result = field != null && field.FieldType == type ? field.GetValue(null)
                    : property != null && property.PropertyType == type ? property.GetValue(null) : null;
            }
            return result != null;
        }
    }
}
