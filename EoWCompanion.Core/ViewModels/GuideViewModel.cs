/*
 * Turns one Guide into a complete HTML page for display. Content fills a template from
 * ICoreService with the guide title, theme colours read from application resources as hex strings,
 * the current system padding and the guide body. The body first passes through ModifyContent,
 * which replaces quoted resx:, database-image: and embedded-image: references with localized text
 * or base64 data URIs. Prepare must set the guide before Title or Content is read.
 * SetSystemPadding raises a change on Content so that bound views rebuild the page.
 */
using EoWCompanion.Core.Repositories;
using EoWCompanion.Resources;
using MvvmCross;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using Xamarin.Forms;
using EoWCompanion.Core.Resources;

namespace EoWCompanion.Core.ViewModels
{
    public class GuideViewModel : MvxViewModel<Guide>
    {
        #region Members

        private readonly ICoreService _coreService;
        /// <summary>
        /// Starts as zero on all sides in the constructor; SetSystemPadding replaces it and
        /// GetSystemPaddingString turns it into CSS.
        /// </summary>
        private Thickness _systemPadding;
        /// <summary>
        /// Null until Prepare runs, and both Title and Content dereference it.
        /// </summary>
        private Guide _currentGuide;

        #endregion

        #region Properties

        public string Title => _currentGuide.Title;

        /// <summary>
        /// Rebuilt from the template on every read with nothing cached, so colour, padding or guide
        /// changes appear the next time the view asks for it.
        /// </summary>
        public string Content
        {
            get
            {
                var defaultTextColor = GetHexString((Color)Application.Current.Resources["DefaultTextColor"]);
                var accentColor = GetHexString((Color)Application.Current.Resources["AccentColor"]);
                var darkBackgroundColor = GetHexString((Color)Application.Current.Resources["DarkBackgroundColor"]);
                var darkerBackgroundColor = GetHexString((Color)Application.Current.Resources["DarkerBackgroundColor"]);

                // $(CONTENT) is replaced last, so tokens such as $(TITLE) written inside the guide
                // body stay as written and are not filled in.
                return _coreService.GetGuideTemplate()
                    .Replace("$(TITLE)", Title)
                    .Replace("$(DefaultTextColor)", defaultTextColor)
                    .Replace("$(AccentColor)", accentColor)
                    .Replace("$(DarkBackgroundColor)", darkBackgroundColor)
                    .Replace("$(DarkerBackgroundColor)", darkerBackgroundColor)
                    .Replace("$(SystemPadding)", GetSystemPaddingString())
                    .Replace("$(CONTENT)", ModifyContent(_currentGuide.Content));
            }
        }
        #endregion

        #region Constructor

        public GuideViewModel(ICoreService coreService)
        {
            _coreService = coreService;
            _systemPadding = new Thickness(0f);
        }

        #endregion

        /// <summary>
        /// MvvmCross passes the navigation parameter here before the view binds to Title and
        /// Content.
        /// </summary>
        public override void Prepare(Guide parameter)
        {
            _currentGuide = parameter;
        }

        
        public void SetSystemPadding(Thickness padding)
        {
            _systemPadding = padding;
            // Content depends on the padding, so announcing it makes the bound view fetch a new
            // page with the updated $(SystemPadding).
            RaisePropertyChanged(nameof(Content));
        }
        
        /// <summary>
        /// Values are rounded to whole pixels and ordered top, right, bottom, left as in CSS
        /// shorthand; Thickness(20, 10, 0, 5), given as left, top, right, bottom, yields "10px 0px
        /// 5px 20px".
        /// </summary>
        private string GetSystemPaddingString()
        {
            var top = Convert.ToInt32(_systemPadding.Top);
            var right = Convert.ToInt32(_systemPadding.Right);
            var bottom = Convert.ToInt32(_systemPadding.Bottom);
            var left = Convert.ToInt32(_systemPadding.Left);

            return $"{top}px {right}px {bottom}px {left}px";
        }

        private string ModifyContent(string content)
        {
            if (string.IsNullOrEmpty(content))
                return content;

            var imageDatabaseRepository = Mvx.IoCProvider.Resolve<IImageDatabaseRepository>();

            var imageCache = new Dictionary<string, ImageEntry>();

            // Memoizes repository lookups by name for this call only, including lookups that found
            // nothing, so a name repeated across placeholders reaches the repository once.
            ImageEntry GetCachedImage(string name)
            {
                if (imageCache.TryGetValue(name, out var cachedImageEntry))
                    return cachedImageEntry;

                var imageEntry = imageDatabaseRepository.GetFirstMatchingEntry(e => e.Name == name);
                imageCache.Add(name, imageEntry);
                return imageEntry;
            }

            // Loaded up front so every image branch below can fall back to it.
            var defaultImage = GetCachedImage("Icon_Fallback.png");

            // Each pass searches again from the start because each replacement changes the string,
            // and the loop advances only as placeholders disappear. For src="resx:Key" the quoted
            // placeholder, quotes included, becomes the raw resource text.
            for (var i = content.IndexOf("resx:", StringComparison.Ordinal); i > 0; i = content.IndexOf("resx:", StringComparison.Ordinal))
            {
                var matchEnd = content.IndexOf("\"", i, StringComparison.Ordinal);
                var placeholder = content.Substring(i, matchEnd - i);

                try
                {
                    // Splitting "resx:Key" on ':' gives ["resx", "Key"], so the second part is the
                    // resource key.
                    var bindingStringParts = placeholder.Split(':');
                    if (bindingStringParts.Length == 0 || string.IsNullOrEmpty(bindingStringParts[1]))
                    {
                        // An empty key leaves an empty quoted string, which keeps the next search
                        // from finding this placeholder again.
                        content = content.Replace($"\"{placeholder}\"", "\"\"");
                        continue;
                    }

                    var resourceKey = bindingStringParts[1]?.Trim();
                    content = content.Replace($"\"{placeholder}\"", AppResources.ResourceManager.GetString(resourceKey));
                }
                catch
                {
                }
            }

            // For src="database-image:Map.jpg" the name Map.jpg is looked up, and the quoted
            // placeholder becomes a quoted data URI; Replace swaps every identical occurrence at
            // once.
            for (var i = content.IndexOf("database-image:", StringComparison.Ordinal); i > 0; i = content.IndexOf("database-image:", StringComparison.Ordinal))
            {
                var matchEnd = content.IndexOf("\"", i, StringComparison.Ordinal);
                var placeholder = content.Substring(i, matchEnd - i);

                try
                {
                    var bindingStringParts = placeholder.Split(':');
                    if (bindingStringParts.Length == 0 || string.IsNullOrEmpty(bindingStringParts[1]))
                    {
                        content = content.Replace($"\"{placeholder}\"", "\"data:image/png;base64," + Convert.ToBase64String(defaultImage.Data) + "\"");
                        continue;
                    }

                    var imageName = bindingStringParts[1]?.Trim();

                    var imageEntry = GetCachedImage(imageName);

                    var fileEnding = "png";
                    // Only a lowercase .jpg ending switches the MIME type to jpg; any other name
                    // is labelled png.
                    if (imageName?.EndsWith(".jpg") == true) fileEnding = "jpg";

                    // A missing entry or empty data falls back to the default image, still
                    // labelled with the type of the requested name.
                    if (imageEntry != null && imageEntry.Data.Length > 0)
                    {
                        content = content.Replace($"\"{placeholder}\"", $"\"data:image/{fileEnding};base64," + Convert.ToBase64String(imageEntry.Data) + "\"");
                    }
                    else
                    {
                        content = content.Replace($"\"{placeholder}\"", $"\"data:image/{fileEnding};base64," + Convert.ToBase64String(defaultImage.Data) + "\"");
                    }
                }
                catch
                {
                    // Any failure turns the attribute into an empty quoted string, which also
                    // removes the placeholder from later searches.
                    content = content.Replace($"\"{placeholder}\"", "\"\"");
                }
            }

            // Reads images compiled into the assembly that holds ResourceAccess, using the
            // EoWCompanion.Resources.Images. prefix followed by the name.
            for (var i = content.IndexOf("embedded-image:", StringComparison.Ordinal); i > 0; i = content.IndexOf("embedded-image:", StringComparison.Ordinal))
            {
                var matchEnd = content.IndexOf("\"", i, StringComparison.Ordinal);
                var placeholder = content.Substring(i, matchEnd - i);

                try
                {
                    var bindingStringParts = placeholder.Split(':');
                    if (bindingStringParts.Length == 0 || string.IsNullOrEmpty(bindingStringParts[1]))
                    {
                        content = content.Replace($"\"{placeholder}\"", "\"data:image/png;base64," + Convert.ToBase64String(defaultImage.Data) + "\"");
                        continue;
                    }

                    var imageName = bindingStringParts[1]?.Trim();

                    var assembly = typeof(ResourceAccess).GetTypeInfo().Assembly;
                    Stream stream = assembly.GetManifestResourceStream("EoWCompanion.Resources.Images." + imageName);

                    var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    var imageEntry = memoryStream.ToArray();

                    var fileEnding = "png";
                    if (imageName?.EndsWith(".jpg") == true) fileEnding = "jpg";

                    if (imageEntry != null && imageEntry.Length > 0)
                    {
                        content = content.Replace($"\"{placeholder}\"", $"\"data:image/{fileEnding};base64," + Convert.ToBase64String(imageEntry) + "\"");
                    }
                    else
                    {
                        content = content.Replace($"\"{placeholder}\"", $"\"data:image/{fileEnding};base64," + Convert.ToBase64String(defaultImage.Data) + "\"");
                    }
                }
                catch
                {
                    content = content.Replace($"\"{placeholder}\"", "\"\"");
                }
            }

            return content;
        }
        #region Helper

        /// <summary>
        /// Channels are doubles from 0 to 1 that are scaled and truncated, so R=1, G=0.5, B=0 gives
        /// 255, 127, 0 and "#FF7F00". Alpha is dropped.
        /// </summary>
        public static string GetHexString(Color color)
        {
            var r = (int)(color.R * 255);
            var g = (int)(color.G * 255);
            var b = (int)(color.B * 255);

            return $"#{r:X2}{g:X2}{b:X2}";
        }
        #endregion
    }
}
