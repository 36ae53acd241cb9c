using System.IO;
using EoWCompanion.Core.Repositories;
using MvvmCross;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// An image stored in the content database (table images), named by DatabaseSource (e.g. "Echo_Darknut.png");
    /// a name the database doesn't hold shows the fallback icon, as the guides do.
    /// </summary>
    public class DatabaseImage : Image
    {
        private const string FallbackImageName = "Icon_Fallback.png";

        public static readonly BindableProperty DatabaseSourceProperty = BindableProperty.Create(nameof(DatabaseSource), typeof(string), typeof(DatabaseImage),
            propertyChanged: (b, o, n) => ((DatabaseImage)b).LoadImage());
        public static readonly BindableProperty ForcedImageHeightProperty = BindableProperty.Create(nameof(ForcedImageHeight), typeof(double), typeof(DatabaseImage), -1d);

        public string DatabaseSource { get => (string)GetValue(DatabaseSourceProperty); set => SetValue(DatabaseSourceProperty, value); }

        /// <summary>
        /// The height the image is decoded at (a hint for the platform; -1: the image's own height).
        /// </summary>
        public double ForcedImageHeight { get => (double)GetValue(ForcedImageHeightProperty); set => SetValue(ForcedImageHeightProperty, value); }

        private void LoadImage()
        {
            var name = DatabaseSource;
            // No name clears the image instead of showing the fallback.
            if (string.IsNullOrEmpty(name))
            {
                Source = null;
                return;
            }

            // The repository is resolved on every change of DatabaseSource, so it must be
            // registered before the first image gets a name.
            var imageDatabaseRepository = Mvx.IoCProvider.Resolve<IImageDatabaseRepository>();
            var imageEntry = imageDatabaseRepository.GetFirstMatchingEntry(e => e.Name == name);
            // A missing entry and an entry without data both take the fallback. If the fallback is
            // missing too, the image is cleared.
            if (imageEntry?.Data == null || imageEntry.Data.Length == 0)
                imageEntry = imageDatabaseRepository.GetFirstMatchingEntry(e => e.Name == FallbackImageName);

            var data = imageEntry?.Data;
            // The bytes are captured and each load opens a new stream over them, so the source can
            // be loaded more than once.
            Source = data == null ? null : ImageSource.FromStream(() => new MemoryStream(data));
        }
    }
}
