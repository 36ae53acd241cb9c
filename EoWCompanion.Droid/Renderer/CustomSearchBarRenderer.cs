/*
 * Tints the magnifier icon of every SearchBar with the app resource DefaultTextColor.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Widget;

using NLog;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SearchBar), typeof(EoWCompanion.Droid.Renderer.CustomSearchBarRenderer))]

namespace EoWCompanion.Droid.Renderer
{
    public class CustomSearchBarRenderer : SearchBarRenderer
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        public CustomSearchBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            try
            {
                base.OnElementChanged(e);

                if (Context?.Resources == null)
                {
                    return;
                }

                // The icon is found through its framework id name. A missing view leaves the icon
                // unchanged, and a missing color resource throws, which is logged without breaking
                // the render.
                var image = Control?.FindViewById(Context.Resources.GetIdentifier("android:id/search_mag_icon", null, null)) as ImageView;
                image?.SetColorFilter(((Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["DefaultTextColor"]).ToAndroid());
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
    }
}
