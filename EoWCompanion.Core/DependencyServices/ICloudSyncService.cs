/*
 * Cloud record store addressed by key, mode and slot: store a string with a timestamp, receive it
 * as a CloudRecord, or delete it; DataChanged reports that same three-part address.
 */
using System;
using System.Threading.Tasks;

namespace EoWCompanion.Core.DependencyServices
{
    public delegate void CloudDataChanged(object sender, string key, string mode, int slot);

    public interface ICloudSyncService
    {
        Boolean SupportCloudSync { get; }

        event CloudDataChanged DataChanged;

        Task StoreCloudRecord(String key, String mode, Int32 slot, String value, UInt64 timestamp);
        Task<CloudRecord<String>> ReceiveCloudRecord(String key, String mode, Int32 slot);
        Task Delete(String key, String mode, Int32 slot);
    }
}
