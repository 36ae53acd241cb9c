using System;
using System.Reflection;
using EoWCompanion.Resources;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// An image embedded in the assembly of DissolutionLibraryType (by default EoWCompanion.Resources).
    /// With ResolveImageType the path names an image type (e.g. "show_done", "heart-piece_done"), which resolves to
    /// "{namespace of that type}.Images.{path}.png"; without it the path is the resource's full name.
    /// </summary>
    public class EmbeddedResourceImage : Image
    {
        public static readonly BindableProperty EmbeddedResourcePathProperty = BindableProperty.Create(nameof(EmbeddedResourcePath), typeof(string), typeof(EmbeddedResourceImage),
            propertyChanged: (b, o, n) => ((EmbeddedResourceImage)b).UpdateSource());
        public static readonly BindableProperty DissolutionLibraryTypeProperty = BindableProperty.Create(nameof(DissolutionLibraryType), typeof(Type), typeof(EmbeddedResourceImage), typeof(ResourceAccess),
            propertyChanged: (b, o, n) => ((EmbeddedResourceImage)b).UpdateSource());
        public static readonly BindableProperty ResolveImageTypeProperty = BindableProperty.Create(nameof(ResolveImageType), typeof(bool), typeof(EmbeddedResourceImage), false,
            propertyChanged: (b, o, n) => ((EmbeddedResourceImage)b).UpdateSource());

        public string EmbeddedResourcePath { get => (string)GetValue(EmbeddedResourcePathProperty); set => SetValue(EmbeddedResourcePathProperty, value); }
        public Type DissolutionLibraryType { get => (Type)GetValue(DissolutionLibraryTypeProperty); set => SetValue(DissolutionLibraryTypeProperty, value); }
        public bool ResolveImageType { get => (bool)GetValue(ResolveImageTypeProperty); set => SetValue(ResolveImageTypeProperty, value); }

        private void UpdateSource()
        {
            var path = EmbeddedResourcePath;
            var libraryType = DissolutionLibraryType;
            if (string.IsNullOrEmpty(path) || libraryType == null)
            {
                Source = null;
                return;
            }

            var resourceName = ResolveImageType ? $"{libraryType.Namespace}.Images.{path}.png" : path;
            var assembly = libraryType.GetTypeInfo().Assembly;
            Source = assembly.GetManifestResourceInfo(resourceName) != null ? ImageSource.FromResource(resourceName, assembly) : null;
        }
    }
}
