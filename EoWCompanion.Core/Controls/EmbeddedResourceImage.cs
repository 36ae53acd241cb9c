/*
 * Resolves an embedded resource name from a path and from a type's assembly and namespace, then
 * sets Source to that resource, or clears it. Any change of the path, the type or ResolveImageType
 * reruns the lookup.
 */
using System;
using System.Linq;
using System.Reflection;
using EoWCompanion.Resources;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// An image embedded in the assembly of DissolutionLibraryType (by default EoWCompanion.Resources) as
    /// "{namespace of that type}.Images.{path}". With ResolveImageType the path has no file type (e.g. "show_done"),
    /// and the first image type the assembly holds is taken (.png, then .jpg).
    /// </summary>
    public class EmbeddedResourceImage : Image
    {
        /// <summary>
        /// Order matters: with ResolveImageType the first of these suffixes present in the assembly
        /// wins, so a .png hides a .jpg of the same name.
        /// </summary>
        private static readonly string[] ImageTypes = { ".png", ".jpg" };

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

            var assembly = libraryType.GetTypeInfo().Assembly;
            // For a type in namespace EoWCompanion.Resources and path "show_done", the base name
            // is "EoWCompanion.Resources.Images.show_done". With ResolveImageType the candidates
            // are that name plus ".png", then plus ".jpg".
            var baseName = $"{libraryType.Namespace}.Images.{path}";
            var names = ResolveImageType ? ImageTypes.Select(t => baseName + t) : new[] { baseName };
            // GetManifestResourceInfo returns null for a name the assembly doesn't hold. Without
            // ResolveImageType the path must therefore carry its own file type, and when no
            // candidate exists Source is cleared rather than kept.
            var resourceName = names.FirstOrDefault(n => assembly.GetManifestResourceInfo(n) != null);
            Source = resourceName == null ? null : ImageSource.FromResource(resourceName, assembly);
        }
    }
}
