/*
 * Base for models that store resource identifiers instead of display text. GetResourceText
 * resolves an identifier against AppResources. Normally it returns the current UI language. In
 * search mode it returns all supported languages joined, so a filter typed in any of them can
 * match.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System;
    using System.Globalization;
    using System.Linq;

    using JetBrains.Annotations;

    using EoWCompanion.Core.Resources;

    using EoWCompanion.Resources;

    using SQLite;

    public abstract class ResourceBaseModel : BaseModel
    {
        /// <summary>
        /// Switched on only around searches by SearchableDefaultBaseModel, per instance.
        /// </summary>
        [PublicAPI]
        protected bool InSearchMode { get; set; }

        protected string GetResourceText(string identifier)
        {
            try
            {
                if (string.IsNullOrEmpty(identifier))
                {
                    return null;
                }

                if (this.InSearchMode)
                {
                    // Each language goes through the culture overload. With two languages the
                    // result is "textA|textB".
                    return string.Join("|", Metadata.SupportedLanguages.Select(supportedLanguage => this.GetResourceText(identifier, new CultureInfo(supportedLanguage))));
                }

                if (identifier.Contains(";"))
                {
                    // For example, "A;B;" gives the translations of A and B joined by ", ", with
                    // the empty part dropped.
                    return string.Join(", ", identifier.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(AppResources.ResourceManager.GetString));
                }

                // Without a culture, ResourceManager uses the current UI culture and returns null
                // for an unknown key.
                return AppResources.ResourceManager.GetString(identifier);
            }
            catch
            {
                // Any failure falls back to showing the raw identifier.
                return identifier;
            }
        }

        /// <summary>
        /// Same rules as above for one explicit culture, used by search mode.
        /// </summary>
        protected string GetResourceText(string identifier, CultureInfo culture)
        {
            try
            {
                if (string.IsNullOrEmpty(identifier))
                {
                    return null;
                }

                if (identifier.Contains(";"))
                {
                    return string.Join(", ", identifier.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => AppResources.ResourceManager.GetString(s, culture)));
                }

                return AppResources.ResourceManager.GetString(identifier, culture);
            }
            catch
            {
                return identifier;
            }
        }
    }
}
