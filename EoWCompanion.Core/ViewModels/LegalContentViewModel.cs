/*
 * Shows a legal text chosen by a navigation parameter whose first element becomes Title and whose
 * second names a bundled resource read through ResourceAccess.
 */
using System;
using System.Globalization;
using System.IO;
using EoWCompanion.Resources;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace EoWCompanion.Core.ViewModels
{
    public class LegalContentViewModel : MvxViewModel<string[]>
    {
        private string _title;
        private string _content;

        public string Title
        {
            get => _title;
            private set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;

                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public string Content
        {
            get => _content;
            private set
            {
                if (string.Equals(_content, value, StringComparison.Ordinal))
                    return;

                _content = value;
                RaisePropertyChanged(nameof(Content));
            }
        }

        /// <summary>
        /// The parameter must hold at least two elements. A resource prefixed with the current
        /// two-letter language, such as "de.terms" for "terms" in German, is tried first. An
        /// unprefixed name is used when that one is missing or empty, and %AppName% is then
        /// replaced with the app's name. If neither exists, Content is null.
        /// </summary>
        public override void Prepare(string[] parameter)
        {
            Title = parameter[0];

            var localizedContent = GetContent(CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() + "." + parameter[1]);
            var fileContent = !string.IsNullOrEmpty(localizedContent) ? localizedContent : GetContent(parameter[1]);
            Content = fileContent?.Replace("%AppName%", AppInfo.Name);
        }

        private string GetContent(string file)
        {
            // Returns null when no resource matches; the StreamReader disposes the stream once
            // reading ends.
            var stream = ResourceAccess.GetLegalStreamForName(file);
            if (stream == null)
                return null;

            using (var sr = new StreamReader(stream))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
