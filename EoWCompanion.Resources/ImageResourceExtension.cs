using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Resources
{
    /// <summary>
    /// An image embedded in this assembly, by its full resource name (XAML: {res:ImageResource EoWCompanion.Resources.images.explosion.png}).
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null Source gives null instead of throwing; the name is looked up only in this
            // assembly, so it must be its full resource name.
            return Source == null ? null : ImageSource.FromResource(Source, typeof(ImageResourceExtension).GetTypeInfo().Assembly);
        }
    }
}
