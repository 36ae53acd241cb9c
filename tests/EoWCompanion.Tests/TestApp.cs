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
            // A new GUID folder per phone, so no test sees another's data.
            var folder = Path.Combine(Path.GetTempPath(), "eow-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static Phone StartFresh()
        {
            var phone = Phone.Start(NewDataFolder());
            // The order is the first start's: Accept on the terms, then Save on the privacy page.
            phone.Run("tap Accept");
            phone.Run("tap Save");
            return phone;
        }

        // Unlocks what the product com.zalvavex.eowcompanion.SHORTID unlocks, the app's own way: the store holds a purchase of it
        // (the test's call), the user restores it on the purchases page, and the app starts anew (the menu is built at the start).
        public static void Unlock(Phone phone, string shortId)
        {
            phone.Call("Plugin.InAppBilling.CrossInAppBilling", "SetPurchaseForTests", "com.zalvavex.eowcompanion." + shortId);
            phone.Run("menu");
            phone.Run("tap Purchases");
            // The purchase is restored, not bought; the restore confirms it before the OK.
            Assert.Contains("Your purchases have been restored.", phone.Run("tap Restore purchases"));
            phone.Run("answer OK");
            phone.Restart();
        }
    }
}
