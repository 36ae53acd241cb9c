using System.IO;
using System.Reflection;

namespace EoWCompanion.Resources
{
    /// <summary>
    /// Access to the embedded legal texts, guides and images of this assembly.
    /// Images are named <c>EoWCompanion.Resources.Images.{name}</c>.
    /// </summary>
    public static class ResourceAccess
    {
        /// <summary>
        /// The legal text <paramref name="file"/> (e.g. "TermsOfService" or "en.TermsOfService"), or null if there is none.
        /// </summary>
        public static Stream GetLegalStreamForName(string file)
        {
            // E.g. "en.TermsOfService" opens EoWCompanion.Resources.Legal.en.TermsOfService.html.
            return GetStream("Legal." + file + ".html");
        }

        /// <summary>
        /// The guide <paramref name="file"/> (a <c>guides.content_file</c>, optionally prefixed with "{lang}."), or null if there is none.
        /// </summary>
        public static Stream GetGuideStreamForName(string file)
        {
            return GetStream("Guides." + file);
        }

        private static Stream GetStream(string name)
        {
            // GetManifestResourceStream gives null when no resource has exactly this name, which
            // is the null the public methods return.
            return typeof(ResourceAccess).GetTypeInfo().Assembly.GetManifestResourceStream("EoWCompanion.Resources." + name);
        }
    }
}
