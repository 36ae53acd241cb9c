using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A settings row: column 0 an icon, column 1 the name, column 2 the control (switch, picker, buttons).
    /// </summary>
    public class SettingsGrid : Grid
    {
        public SettingsGrid()
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Only the name column stretches; the icon and the control take the width of their
            // content.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        }
    }
}
