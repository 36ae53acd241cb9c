/*
 * Aligns a picker's text on Android by mapping the element's TextAlignment to the native view's
 * horizontal gravity.
 */
using Android.Content;
using Android.Views;

using EoWCompanion.Core.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using TextAlignment = Xamarin.Forms.TextAlignment;

[assembly: ExportRenderer(typeof(AlignedPicker), typeof(EoWCompanion.Droid.Renderer.AlignedPickerRenderer))]

namespace EoWCompanion.Droid.Renderer
{
    public class AlignedPickerRenderer : Xamarin.Forms.Platform.Android.PickerRenderer
    {
        public AlignedPickerRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            // Alignment is applied only when the element changes, so a TextAlignment set later is
            // not picked up. Start, Center and End map to Start, CenterHorizontal and End gravity.
            if (Control != null && e.NewElement is AlignedPicker alignedPicker)
            {
                switch (alignedPicker.TextAlignment)
                {
                    case TextAlignment.Start:
                        Control.Gravity = GravityFlags.Start;
                        break;

                    case TextAlignment.Center:
                        Control.Gravity = GravityFlags.CenterHorizontal;
                        break;

                    case TextAlignment.End:
                        Control.Gravity = GravityFlags.End;
                        break;
                }
            }
        }
    }
}
