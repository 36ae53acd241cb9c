using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A picker whose selected text is aligned by TextAlignment (AlignedPickerRenderer applies it).
    /// </summary>
    public class AlignedPicker : Picker
    {
        /// <summary>
        /// Start by default, so a picker without TextAlignment keeps the usual leading alignment.
        /// </summary>
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(nameof(TextAlignment), typeof(TextAlignment), typeof(AlignedPicker), TextAlignment.Start);

        public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }
    }
}
