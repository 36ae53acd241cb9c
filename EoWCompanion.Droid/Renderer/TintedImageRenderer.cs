/*
 * Renders a TintedImage as a native ImageView whose drawable is recolored with the element's
 * Foreground. The ImageView is created once, on first attach. UpdateBitmap reloads and tints the
 * drawable on attach and whenever Source or Foreground changes, then asks Forms to measure the
 * element again. A disposal flag stops updates once the renderer is disposed.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

using EoWCompanion.Core.Controls;

using NLog;

using FormsColor = Xamarin.Forms.Color;
using NativeColor = Android.Graphics.Color;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using XFPlatformAndroid = Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(TintedImage), typeof(EoWCompanion.Droid.Renderer.TintedImageRenderer))]

namespace EoWCompanion.Droid.Renderer
{
    public class TintedImageRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<TintedImage, Android.Widget.ImageView>
    {
        public TintedImageRenderer(Context context) : base(context)
        {
            _logger = LogManager.GetCurrentClassLogger();
            AutoPackage = false;
        }

        private readonly ILogger _logger;
        private bool _isDisposed;

        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            base.Dispose(disposing);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TintedImage> e)
        {
            base.OnElementChanged(e);

            // OldElement is null only on the first attach, so when the element is replaced the
            // renderer keeps its existing ImageView.
            if (e.OldElement == null)
            {
                SetNativeControl(new Android.Widget.ImageView(Context));
            }

            UpdateBitmap(e.OldElement);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == TintedImage.SourceProperty.PropertyName)
            {
                UpdateBitmap();
                return;
            }

            if (e.PropertyName == TintedImage.ForegroundProperty.PropertyName)
            {
                UpdateBitmap();
            }
        }

        private void UpdateBitmap(TintedImage previous = null)
        {
            try
            {
                if (!_isDisposed && !Element.IsDisposed)
                {
                    var drawable = ResourceManager.GetDrawable(Context, Element.Source);
                    if (drawable != null)
                    {
                        // Mutate gives this drawable its own state, so the filter and alpha do not
                        // reach other users of the same resource.
                        drawable = drawable.Mutate();

                        // LightingColorFilter sets each channel to min(255, c * mul / 255 + add);
                        // with both set to Foreground, no channel falls below the Foreground
                        // value. For red (255, 0, 0), red becomes 255 and green and blue become 0
                        // for any pixel, so the whole image turns red.
                        drawable.SetColorFilter(new LightingColorFilter(Element.Foreground.ToAndroid(), Element.Foreground.ToAndroid()));
                        // The drawable's alpha is taken from Foreground, so a half-transparent
                        // Foreground fades the whole image.
                        drawable.Alpha = Element.Foreground.ToAndroid().A;

                        // The image size may have changed, so the element is told its native size
                        // changed and layout runs again.
                        Control.SetImageDrawable(drawable);
                        ((IVisualElementController)Element).NativeSizeChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
    }
}
