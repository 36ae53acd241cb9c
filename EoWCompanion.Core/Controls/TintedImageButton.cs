using System;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// An image button whose image is tinted in the Foreground colour (TintedImageButtonRenderer applies it).
    /// </summary>
    public class TintedImageButton : ImageButton, IDisposable
    {
        /// <summary>
        /// Defaults to Color.Default, as TintedImage.Foreground does.
        /// </summary>
        public static readonly BindableProperty ForegroundProperty = BindableProperty.Create(nameof(Foreground), typeof(Color), typeof(TintedImageButton), Color.Default);

        public Color Foreground { get => (Color)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Only sets IsDisposed, which is never reset; nothing else is released here.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
