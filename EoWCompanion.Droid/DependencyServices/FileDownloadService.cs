// Downloads the map packages (the MBTiles files of each download tag) from Metadata.MapDownloadBaseUrl, reporting progress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Resources;

using Newtonsoft.Json.Linq;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.FileDownloadService))]

namespace EoWCompanion.Droid.DependencyServices
{
    /// <summary>
    /// Downloads every file listed by each tag into one folder. It raises percent progress over the
    /// combined listed size, then a finished event carrying either the file names or the error
    /// message.
    /// </summary>
    public class FileDownloadService : IFileDownloadService
    {
        /// <summary>
        /// One HttpClient shared by all instances and reused for every listing and file request.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Guards against overlapping runs: a second call while one is running returns false at
        /// once and raises no events.
        /// </summary>
        public bool IsRunning { get; private set; }

        public event DownloadProgressChangedEventArgs DownloadProgressChanged;
        public event DownloadFinishedEventArgs DownloadFinished;

        public async Task<bool> StartDownloadAsync(string targetLocation, params string[] tags)
        {
            if (IsRunning)
                return false;

            IsRunning = true;
            try
            {
                // Each tag lists its files with their sizes: [{"File": ..., "Size": ...}].
                var files = new List<(string Url, string File, long Size)>();
                // All listings are fetched before any file, so a failing listing aborts the run
                // before anything is written to disk.
                foreach (var tag in tags)
                {
                    // The escaped tag is appended straight to the base URL, so the base must
                    // already end with its own separator.
                    var packageUrl = Metadata.MapDownloadBaseUrl + Uri.EscapeDataString(tag);
                    foreach (var file in JArray.Parse(await Client.GetStringAsync(packageUrl).ConfigureAwait(false)))
                        files.Add(($"{packageUrl}/{Uri.EscapeDataString(file["File"].Value<string>())}", file["File"].Value<string>(), file["Size"].Value<long>()));
                }

                Directory.CreateDirectory(targetLocation);
                // Max(1, …) keeps the percentage finite when the listed sizes sum to zero. For
                // example, sizes 300 and 700 give a total of 1000, and 250 bytes read then reports
                // 25.
                long total = Math.Max(1, files.Sum(f => f.Size)), done = 0;
                // Files are copied in chunks of up to 81920 bytes, and progress fires once per
                // chunk.
                var buffer = new byte[81920];
                foreach (var (url, file, _) in files)
                {
                    // ResponseHeadersRead lets the body be streamed instead of buffered whole in
                    // memory.
                    using (var response = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                    {
                        // A non-success status throws into the catch and ends the whole run; files
                        // already written are left in place.
                        response.EnsureSuccessStatusCode();
                        // File.Create overwrites any existing file of the same name in the target
                        // folder.
                        using (var input = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                        using (var output = File.Create(Path.Combine(targetLocation, file)))
                        {
                            int read;
                            while ((read = await input.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                            {
                                await output.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                                done += read;
                                // Min caps the value at 100 in case the bytes received exceed the
                                // sizes the listing reported.
                                DownloadProgressChanged?.Invoke(this, Math.Min(100, done * 100d / total));
                            }
                        }
                    }
                }

                // IsRunning is cleared before the finished event, so a handler can start another
                // download.
                IsRunning = false;
                DownloadFinished?.Invoke(this, true, files.Select(f => f.File).ToArray());
                return true;
            }
            catch (Exception exception)
            {
                // Any failure, whether listing, HTTP or disk, clears IsRunning and reports the
                // exception message in place of file names.
                IsRunning = false;
                DownloadFinished?.Invoke(this, false, exception.Message);
                return false;
            }
        }
    }
}
