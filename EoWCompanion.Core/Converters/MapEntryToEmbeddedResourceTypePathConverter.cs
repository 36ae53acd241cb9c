using System;
using System.Globalization;
using EoWCompanion.Core.Model.Data;
using Xamarin.Forms;

namespace EoWCompanion.Core.Converters
{
    /// <summary>
    /// The image type of a map entry (its Type, e.g. "heart-piece"), for an EmbeddedResourceImage with ResolveImageType.
    /// </summary>
    public class MapEntryToEmbeddedResourceTypePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null for a null value or for anything that isn't a MapEntry.
            return (value as MapEntry)?.Type;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
