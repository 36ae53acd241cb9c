/*
 * Returns false only for a boxed true; false, null and non-boolean values all give true.
 * ConvertBack repeats the negation, since negation is its own inverse.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace EoWCompanion.Core.Converters
{
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool boolean && boolean);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
