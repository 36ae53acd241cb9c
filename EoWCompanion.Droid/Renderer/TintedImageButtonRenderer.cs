/*
 * Tints the image of a TintedImageButton with the element's Foreground color. The tint is applied
 * again on attach, when Source changes and when Foreground changes. A disposal flag keeps these
 * updates from reaching a disposed renderer.
 */
using System;
using Android.Content;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Helpers;
using NLog;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(TintedImageButton), typeof(EoWCompanion.Droid.Renderer.TintedImageButtonRenderer))]

namespace EoWCompanion.Droid.Renderer
{
    public class TintedImageButtonRenderer : ImageButtonRenderer
    {
        public TintedImageButtonRenderer(Context context) : base(context)
        {
        }
        
        /// <summary>
        /// Set on the first Dispose call. Later Dispose calls return early, and UpdateBitmap stops
        /// touching the view.
        /// </summary>
        private bool _isDisposed;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            base.Dispose(disposing);
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<ImageButton> e)
        {
            base.OnElementChanged(e);

            UpdateBitmap();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == ImageButton.SourceProperty.PropertyName)
            {
                UpdateBitmap();
                return;
            }

            if (e.PropertyName == TintedImageButton.ForegroundProperty.PropertyName)
            {
                UpdateBitmap();
            }
        }

        /// <summary>
        /// The single-color SetColorFilter overload blends with SRC_ATOP, so each visible pixel
        /// takes the Foreground color but keeps its own alpha. Errors are logged instead of thrown.
        /// </summary>
        private void UpdateBitmap()
        {
            try
            {
                if (!_isDisposed)
                {
                    // Elements that are not TintedImageButton, or are already disposed, are left
                    // untouched.
                    if (Element is TintedImageButton ctrl && !ctrl.IsDisposed)
                    {
                        SetColorFilter(ctrl.Foreground.ToAndroid());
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
