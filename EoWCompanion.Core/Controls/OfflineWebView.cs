using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A web view that shows the HTML of OfflineContent (a guide shipped with the app) rather than a page from the web.
    /// </summary>
    public class OfflineWebView : WebView
    {
        /// <summary>
        /// Every change, including null, replaces Source with a new HtmlWebViewSource, so the page
        /// reloads from the new text.
        /// </summary>
        public static readonly BindableProperty OfflineContentProperty = BindableProperty.Create(nameof(OfflineContent), typeof(string), typeof(OfflineWebView),
            propertyChanged: (b, o, n) => ((OfflineWebView)b).Source = new HtmlWebViewSource { Html = (string)n });

        public string OfflineContent { get => (string)GetValue(OfflineContentProperty); set => SetValue(OfflineContentProperty, value); }
    }
}
