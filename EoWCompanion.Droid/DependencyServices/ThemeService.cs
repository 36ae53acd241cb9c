// The app's colours per theme, put into the application's resources (pages take them as dynamic resources).
using System.Collections.Generic;

using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Resources;

using Xamarin.Forms;

[assembly: Dependency(typeof(EoWCompanion.Droid.DependencyServices.ThemeService))]

namespace EoWCompanion.Droid.DependencyServices
{
    public class ThemeService : IThemeService
    {
        // The keys, in this order: DarkBackgroundColor, DarkerBackgroundColor, DefaultTextColor, TextColor, LightTextColor, AlternativeDisabledColor,
        // PrimaryColor, PrimaryDarkColor, AccentColor, HighlightColor, ErrorColor, DisableAllMapFilterColor, EnableAllMapFilterColor.
        private static readonly string[] Keys =
        {
            "DarkBackgroundColor", "DarkerBackgroundColor", "DefaultTextColor", "TextColor", "LightTextColor", "AlternativeDisabledColor",
            "PrimaryColor", "PrimaryDarkColor", "AccentColor", "HighlightColor", "ErrorColor", "DisableAllMapFilterColor", "EnableAllMapFilterColor",
        };

        /// <summary>
        /// Each palette holds 13 colours in the order of Keys; a shorter array makes ApplyTheme
        /// throw IndexOutOfRangeException.
        /// </summary>
        private static readonly Dictionary<Theme, string[]> Palettes = new Dictionary<Theme, string[]>
        {
            [Theme.Default] = new[] { "#1E2A24", "#14201A", "#FFFFFF", "#FFFFFF", "#B8C4BE", "#7A8580", "#3D7A5C", "#2A5A43", "#E0B13C", "#E0B13C", "#D9534F", "#D9534F", "#5CB85C" },
            [Theme.Dark] = new[] { "#242424", "#121212", "#FFFFFF", "#FFFFFF", "#B0B0B0", "#6E6E6E", "#3D7A5C", "#2A5A43", "#E0B13C", "#E0B13C", "#CF6679", "#CF6679", "#81C784" },
            [Theme.Light] = new[] { "#F2F2F2", "#FFFFFF", "#1B1B1B", "#1B1B1B", "#5F5F5F", "#A0A0A0", "#3D7A5C", "#2A5A43", "#B8860B", "#B8860B", "#B00020", "#B00020", "#2E7D32" },
        };

        // System follows the phone, which runs in day mode; UWPInspired is for other platforms and looks like Default here.
        public void ApplyTheme(Theme theme, bool initial)
        {
            // Before the application exists nothing is applied.
            var resources = Application.Current?.Resources;
            if (resources == null)
            {
                return;
            }

            // System maps to Light; a theme without a palette, such as UWPInspired, falls back to
            // Default.
            var palette = Palettes.TryGetValue(theme == Theme.System ? Theme.Light : theme, out var colors) ? colors : Palettes[Theme.Default];
            for (var i = 0; i < Keys.Length; i++)
            {
                // Replacing a resource updates every DynamicResource bound to that key.
                resources[Keys[i]] = Color.FromHex(palette[i]);
            }
        }
    }
}
