/*
 * Platform service contract for device- and app-level actions, from icons and settings pages to
 * cached data, storage paths, ads and sponsor info. Feature lists the three capabilities
 * IsFeatureAvailable can be queried for.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.DependencyServices
{
    public enum Feature
    {
        ChangeAppIcon,
        DeviceSearchIndex,
        IAP
    }

    public interface ICoreService
    {
        void RegisterPrivacyServices();

        String GetIdentifier();

        void SetAppIcon(String icon);

        void DisableSleepmode(Boolean disabled);

        void LaunchDeveloperSiteUrl();
        void LaunchManageAppSubscriptions();
        void OpenAppSettings();

        IEnumerable<UsedLibrary> GetUsedLibraries();

        /// <summary>
        /// Two forms of one cache lookup, blocking and Task-returning, keyed by string and typed by
        /// the caller through TData.
        /// </summary>
        TData GetCachedData<TData>(String key);
        Task<TData> GetCachedDataAsync<TData>(String key);

        String GetGuideTemplate();

        Boolean IsFeatureAvailable(Feature feature);

        Boolean IsBetaBuild();

        Boolean AppIsAvailable(String bundleId, String url);

        void UpdateDeviceSearchIndex();

        String GetStorageFilePath(String file);

        Task ShowInterstitialAd();

        Dictionary<String, String> GetSponsorInfo();
        void SetSponsorInfo(Dictionary<String, String> data);
    }

   
}
