using System;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// An image from the app's drawables (Source is the file name, e.g. "Close.png") tinted in the Foreground colour;
    /// the platform renderer (TintedImageRenderer) draws it.
    /// </summary>
    public class TintedImage : View, IDisposable
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(TintedImage));
        public static readonly BindableProperty ForegroundProperty = BindableProperty.Create(nameof(Foreground), typeof(Color), typeof(TintedImage), Color.Default);
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(TintedImage), false);

        /// <summary>
        /// A drawable file name with its extension, e.g. "Close.png", not an ImageSource.
        /// </summary>
        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Color Foreground { get => (Color)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
        public bool DownsampleToViewSize { get => (bool)GetValue(DownsampleToViewSizeProperty); set => SetValue(DownsampleToViewSizeProperty, value); }
        /// <summary>
        /// Set by Dispose and never reset.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Only sets IsDisposed; nothing is released here.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
