// Cloud sync of progress: Android has no cloud key-value store (SupportCloudSync is false, and the settings offer none); nothing is stored or received.
using System;
using System.Threading.Tasks;

using EoWCompanion.Core.DependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.CloudSyncService))]

namespace EoWCompanion.Droid.DependencyServices
{
    public class CloudSyncService : ICloudSyncService
    {
        public Boolean SupportCloudSync => false;

        /// <summary>
        /// Handlers are never stored, so the event never fires.
        /// </summary>
        public event CloudDataChanged DataChanged
        {
            add { }
            remove { }
        }

        public Task StoreCloudRecord(String key, String mode, Int32 slot, String value, UInt64 timestamp)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Callers get null, never a record, and must treat it as "no cloud data".
        /// </summary>
        public Task<CloudRecord<String>> ReceiveCloudRecord(String key, String mode, Int32 slot)
        {
            return Task.FromResult<CloudRecord<String>>(null);
        }

        public Task Delete(String key, String mode, Int32 slot)
        {
            return Task.CompletedTask;
        }
    }
}
