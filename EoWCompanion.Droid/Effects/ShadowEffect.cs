/*
 * Applies the shared ShadowEffect settings as a native text shadow. On attach it finds the first
 * shadow effect on the element and passes its radius, offsets and color to the TextView.
 */
using System;
using System.Linq;

using Android.Widget;

using Java.Lang;

using NLog;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using AShadowEffect = EoWCompanion.Core.Effects.ShadowEffect;

[assembly: ResolutionGroupName("EoWCompanion")]
[assembly: ExportEffect(typeof(EoWCompanion.Droid.Effects.ShadowEffect), "ShadowEffect")]

namespace EoWCompanion.Droid.Effects
{
    public class ShadowEffect : PlatformEffect
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        protected override void OnAttached()
        {
            try
            {
                var label = Control as TextView;
                // Only TextView controls get a shadow and other controls are ignored. Errors are
                // logged, not thrown. OnDetached does nothing, so the shadow stays on the view.
                var e = Element.Effects.FirstOrDefault(c => c is AShadowEffect) as AShadowEffect;
                if (e != null)
                {
                    float radius = e.Radius;
                    float distanceX = e.DistanceX;
                    float distanceY = e.DistanceY;
                    Android.Graphics.Color color = e.Color.ToAndroid();

                    if (label != null)
                    {
                        label.SetShadowLayer(radius, distanceX, distanceY, color);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex);
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
