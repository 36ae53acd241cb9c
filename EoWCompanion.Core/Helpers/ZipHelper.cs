/*
 * Moves the value of every cloud sync key between the settings and a zip archive.
 * CreateContactZipFile writes one entry per key into a file in the cache directory and returns its
 * path. LoadDataFromZipFile writes the text of each matching entry back into the settings.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using EoWCompanion.Core.Model.Settings;
using MvvmCross;
using Xamarin.Essentials;

namespace EoWCompanion.Core.Helpers
{
    // A support ticket's zip file holds the user's progress and markers, one "<cloud sync key>.json" each.
    public static class ZipHelper
    {
        public static string CreateContactZipFile(string ticketID)
        {
            var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
            var zipFileName = Path.Combine(FileSystem.CacheDirectory, ticketID + ".zip");
            // ZipFile.Open in Create mode throws if the file already exists, so an archive left
            // from the same ticket ID is deleted first.
            if (File.Exists(zipFileName))
            {
                File.Delete(zipFileName);
            }

            using (var archive = ZipFile.Open(zipFileName, ZipArchiveMode.Create))
            {
                foreach (var key in CloudSyncKeys.AllSyncKeys)
                {
                    // Disposing the writer closes the entry; an archive in Create mode allows only
                    // one open entry at a time.
                    using (var writer = new StreamWriter(archive.CreateEntry(key + ".json").Open()))
                    {
                        writer.Write(settings.GetValueForCloudSyncKey(key));
                    }
                }
            }

            // The archive is disposed by this point, so the file at the returned path is complete.
            return zipFileName;
        }

        public static void LoadDataFromZipFile(string path)
        {
            var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
            using (var archive = ZipFile.OpenRead(path))
            {
                // Entries are matched by file name without extension, ignoring folders, so
                // "key.txt" matches as well. Entries with other names are skipped, and for
                // duplicate names the last one wins.
                foreach (var entry in archive.Entries.Where(e => CloudSyncKeys.AllSyncKeys.Contains(Path.GetFileNameWithoutExtension(e.Name))))
                {
                    using (var reader = new StreamReader(entry.Open()))
                    {
                        // The text goes to the settings as it is; nothing here checks it.
                        settings.SetValueForCloudSyncKey(Path.GetFileNameWithoutExtension(entry.Name), reader.ReadToEnd());
                    }
                }
            }
        }
    }
}
