using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A table view whose row separators have the SeparatorColor (CustomTableViewRenderer applies it).
    /// </summary>
    public class CustomTableView : TableView
    {
        /// <summary>
        /// Defaults to Color.Default, the Xamarin.Forms value for no chosen color, which a table
        /// without SeparatorColor keeps.
        /// </summary>
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(CustomTableView), Color.Default);

        public Color SeparatorColor { get => (Color)GetValue(SeparatorColorProperty); set => SetValue(SeparatorColorProperty, value); }
    }
}
