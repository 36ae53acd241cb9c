/*
 * Handles every FileImageSource by returning an already completed task whose bitmap is null, for
 * any source, context or token.
 */
using Android.Content;
using Android.Graphics;

using EoWCompanion.Core.Helpers;

using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportImageSourceHandler(typeof(FileImageSource), typeof(EoWCompanion.Droid.Renderer.FileImageSourceHandler))]
namespace EoWCompanion.Droid.Renderer
{
    public class FileImageSourceHandler : IImageSourceHandler
    {
        public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, System.Threading.CancellationToken cancelationToken = default(System.Threading.CancellationToken))
        {
            return Task.FromResult<Bitmap>(null);
        }
    }
}
