/*
 * Replaces the renderer for every ImageCell so the cell's image is drawn centered at its own size
 * instead of being scaled.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Cell = Xamarin.Forms.Cell;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ImageCell), typeof(EoWCompanion.Droid.Renderer.CustomImageCellRenderer))]

namespace EoWCompanion.Droid.Renderer
{
    public class CustomImageCellRenderer : ImageCellRenderer
    {
        protected override View GetCellCore(Cell item, View convertView, ViewGroup parent, Context context)
        {
            LinearLayout cell = (LinearLayout)base.GetCellCore(item, convertView, parent, context);
            // Depends on the base layout putting the ImageView first; if it does not, the casts
            // throw.
            var imageView = (ImageView)cell.GetChildAt(0);
            imageView.SetScaleType(ImageView.ScaleType.Center);
            return cell;
        }
    }
}
