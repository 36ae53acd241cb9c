using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A table cell with a text and a detail that runs its Command (with CommandParameter) when it is tapped, as a TextCell does.
    /// </summary>
    public class SettingsActionCell : TextCell
    {
    }
}
