using EoWCompanion.Resources;

namespace EoWCompanion.Core.DependencyServices
{
    public interface IThemeService
    {
        /// <summary>
        /// Puts the theme's colours into the application resources; <paramref name="initial"/> at the app's start.
        /// </summary>
        void ApplyTheme(Theme theme, bool initial);
    }
}
