using System;
using System.Globalization;
using EoWCompanion.Core.Model.Settings;
using MvvmCross;
using Xamarin.Forms;

namespace EoWCompanion.Core.Converters
{
    /// <summary>
    /// The width of a column of a flow list: the parameter (the base width, e.g. "324") times the user's column width setting.
    /// </summary>
    public class FlowColumnWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Invariant culture, so "324" parses alike in every locale; a null parameter gives 0.
            var width = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            // The bound value is ignored; e.g. 324 times a setting of 1.5 gives 486.
            return width * Mvx.IoCProvider.Resolve<IAppSettings>().FlowColumnWidth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
