/*
 * Renders DateTime binding values as upper-cased long dates and passes every other value through
 * unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace InspirePhone.Converters
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime date)
            {
                // The month is spelled out and the day is zero-padded to two digits, then the
                // whole string is upper-cased.
                return date.ToString("MMMM dd yyyy").ToUpper();
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
