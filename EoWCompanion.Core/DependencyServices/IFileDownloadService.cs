/*
 * Download contract: StartDownloadAsync targets a location with optional tags and returns a flag;
 * DownloadProgressChanged reports progress as a double, and DownloadFinished reports success plus
 * response strings.
 */
using System;
using System.Threading.Tasks;

namespace EoWCompanion.Core.DependencyServices
{
    public delegate void DownloadProgressChangedEventArgs(object sender, Double progress);
    public delegate void DownloadFinishedEventArgs(Object sender, Boolean success, params String[] response);

    public interface IFileDownloadService
    {
        Boolean IsRunning { get; }

        event DownloadProgressChangedEventArgs DownloadProgressChanged;
        event DownloadFinishedEventArgs DownloadFinished;

        Task<Boolean> StartDownloadAsync(String targetLocation, params String[] tags);
    }
}
