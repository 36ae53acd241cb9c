using System;
using System.Globalization;
using Xamarin.Forms;

namespace EoWCompanion.Core.Converters
{
    /// <summary>
    /// The tint of a map level's icon: the theme's accent colour for the selected level, its light text colour for the others.
    /// </summary>
    public class MapLevelColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only true selects; null and non-bool values get the light colour.
            var key = value is bool selected && selected ? "AccentColor" : "LightTextColor";
            // Read at each conversion, so the theme's current value; Color.Default without an
            // application or key.
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var color) ? color : Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
