/*
 * Formats with the current culture, so numbers and dates follow the user's locale.
 */
using System.Globalization;

namespace EoWCompanion.Core.Helpers
{
    public static class FormatHelper
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
