/*
 * Converts between doubles and text for two-way bindings: doubles become strings on the way out,
 * and parsable strings become doubles on the way back.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace InspirePhone.Converters
{
    public class DoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double ? value.ToString() : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double number;

            if (double.TryParse(value as string, out number))
            {
                return number;
            }

            // Unparsable or non-string input is handed back as it was.
            return value;
        }
    }
}
