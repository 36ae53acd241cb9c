using System;
using EoWCompanion.Core.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Extensions
{
    /// <summary>
    /// The text of the resource key Text in the app's language (the key itself when there is none);
    /// pages also call it from code with no service provider.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// ContentProperty lets the key be written as element content.
        /// </summary>
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // No lookup for an empty key; it gives an empty text.
            if (string.IsNullOrEmpty(Text))
                return string.Empty;

            return AppResources.ResourceManager.GetString(Text, AppResources.Culture) ?? Text;
        }
    }
}
