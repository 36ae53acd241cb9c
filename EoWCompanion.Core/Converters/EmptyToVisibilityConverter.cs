using System;
using System.Globalization;
using Xamarin.Forms;

namespace EoWCompanion.Core.Converters
{
    /// <summary>
    /// Visible (true) when the value is neither null nor an empty text.
    /// </summary>
    public class EmptyToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only texts are tested for emptiness; any other non-null value, even 0 or false,
            // counts as visible.
            return value is string text ? !string.IsNullOrEmpty(text) : value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
