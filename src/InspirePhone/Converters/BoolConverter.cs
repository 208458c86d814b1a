/*
 * Maps booleans to two configurable values of any type for Xamarin.Forms bindings, and maps such
 * values back to booleans by comparing them with TrueValue.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace InspirePhone.Converters
{
    public class BoolConverter<T> : IValueConverter
    {
        public T TrueValue { set; get; }
        public T FalseValue { set; get; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.GetType() != typeof(bool))
            {
                return FalseValue;
            }

            return ((bool)value) ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.GetType() != typeof(T))
            {
                return false;
            }
            // ConvertBack yields true only when the value equals TrueValue, so anything else,
            // including FalseValue, becomes false.
            T other = (T)value;
            return other.Equals(TrueValue);
        }
    }
}
