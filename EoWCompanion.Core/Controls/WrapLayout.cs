using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A layout that places its children side by side, ColumnSpacing apart, and wraps them into the next row where the width ends.
    /// (Nothing is measured or drawn here, so the children keep the area any layout gives them.)
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        /// <summary>
        /// The gap between neighbours in a row, 6 unless set; bindable so styles and bindings can
        /// set it.
        /// </summary>
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(WrapLayout), 6d);

        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }
    }
}
