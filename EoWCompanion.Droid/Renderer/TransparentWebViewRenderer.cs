/*
 * Renderer for OfflineWebView that makes the native web view's background transparent so content
 * behind the page shows through.
 */
using Android.Content;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AG = Android.Graphics;

[assembly: ExportRenderer(typeof(EoWCompanion.Core.Controls.OfflineWebView), typeof(EoWCompanion.Droid.Renderer.TransparentWebViewRenderer))]

namespace EoWCompanion.Droid.Renderer
{
    public class TransparentWebViewRenderer : WebViewRenderer
    {
        public TransparentWebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            Control.SetBackgroundColor(AG.Color.Transparent);

            // The layer type depends on API level: hardware from KitKat on, software below it. A
            // null paint keeps default layer drawing.
            Control.SetLayerType(
                Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Kitkat 
                    ? Android.Views.LayerType.Hardware 
                    : Android.Views.LayerType.Software, null);
        }
    }
}
