using System;
using System.IO;
using AndroidDevice;
using Xunit;

// one phone at a time: the app's data folder is process-wide
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EoWCompanion.Tests
{
    // Starts the app on the phone with a new data folder and brings it past the first start's terms and privacy pages.
    static class TestApp
    {
        public static string NewDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "eow-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static Phone StartFresh()
        {
            var phone = Phone.Start(NewDataFolder());
            phone.Run("tap Accept");
            phone.Run("tap Save");
            return phone;
        }
    }
}
