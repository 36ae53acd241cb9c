/*
 * Draws a CustomTableView's row dividers in its SeparatorColor, one pixel high, and redraws them
 * in the new color when that property changes.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

using EoWCompanion.Core.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomTableView), typeof(EoWCompanion.Droid.Renderer.CustomTableViewRenderer))]

namespace EoWCompanion.Droid.Renderer
{
    public class CustomTableViewRenderer : TableViewRenderer
    {
        public CustomTableViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<TableView> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                return;
            }

            // The direct cast assumes the element is a CustomTableView, which is the only type the
            // export attribute registers.
            var view = (CustomTableView)Element;
            Control.Divider = new ColorDrawable(view.SeparatorColor.ToAndroid());
            Control.DividerHeight = 1;
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // This string must match the bindable property's name. Only the divider drawable is
            // replaced here; the height set at creation is not set again.
            if (e.PropertyName == "SeparatorColor")
            {
                var view = (CustomTableView)Element;
                Control.Divider = new ColorDrawable(view.SeparatorColor.ToAndroid());
            }
        }
    }
}
