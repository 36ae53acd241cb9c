using System;
using System.Globalization;
using System.Text.RegularExpressions;
using EoWCompanion.Core.Repositories;
using MvvmCross;
using Xamarin.Forms;

namespace EoWCompanion.Core.Converters
{
    /// <summary>
    /// Replaces the image links of an HTML text (src="database-image:NAME") by data URIs of the images in the content database,
    /// the fallback icon for a name it doesn't hold, as the guides do.
    /// </summary>
    public class HtmlImageLinkToBase64Converter : IValueConverter
    {
        private static readonly Regex ImageLinkRegex = new Regex("src=\"database-image:([^\"]*)\"");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var html = value as string;
            // Texts without links are returned as they are, with no repository lookup.
            if (string.IsNullOrEmpty(html) || !ImageLinkRegex.IsMatch(html))
                return html;

            var imageDatabaseRepository = Mvx.IoCProvider.Resolve<IImageDatabaseRepository>();
            return ImageLinkRegex.Replace(html, match =>
            {
                var name = match.Groups[1].Value.Trim();
                var imageEntry = imageDatabaseRepository.GetFirstMatchingEntry(e => e.Name == name);
                // A missing entry or one without data falls back to Icon_Fallback.png.
                if (imageEntry?.Data == null || imageEntry.Data.Length == 0)
                    imageEntry = imageDatabaseRepository.GetFirstMatchingEntry(e => e.Name == "Icon_Fallback.png");

                // The type follows the requested name: a name ending in ".jpg" gives image/jpg,
                // any other image/png.
                var fileEnding = name.EndsWith(".jpg") ? "jpg" : "png";
                // Without even the fallback, the data URI is left empty after "base64,".
                return $"src=\"data:image/{fileEnding};base64,{System.Convert.ToBase64String(imageEntry?.Data ?? new byte[0])}\"";
            });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
