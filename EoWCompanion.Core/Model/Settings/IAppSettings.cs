/*
 * Declares the app's stored settings: purchase and unlock state, privacy consents, display and map
 * options, sync identity, and the progress strings that cloud sync reads and writes. Progress and
 * user markers are read-only here and change only through SetProgress or SetValueForCloudSyncKey.
 * One SetProgress overload takes a timestamp, and GetProgressTimestamp reads a timestamp back per
 * progress key. Init takes a default mode, and AppSettingsFullyInitialized reports readiness.
 */
using System.Collections.Generic;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Resources;

namespace EoWCompanion.Core.Model.Settings
{
    public interface IAppSettings
    {
        bool AppSettingsFullyInitialized { get; }
        bool SecureStorageInUse { get; set; }
        int DataDatabaseVersion { get; set; }
        string UniqueDeviceID { get; }
        MapSettings MapSettings { get; set; }
        SafeDictionary<string, object> ChecklistSettings { get; set; }
        bool IsAboUnlock { get; set; }
        bool RequiresNewPurchaseValidation { get; set; }
        SafeDictionary<string, string> UnlockVerifyData { get; set; }
        HashSet<string> OpenPurchases { get; set; }
        HashSet<string> PurchasedUnlocks { get; set; }
        bool RemoveAds { get; set; }
        string UserMarkers { get; }
        string Progress { get; }
        string EchoProgress { get; }
        string AutomatonProgress { get; }
        string SmoothieRecipeProgress { get; }
        string AmiiboProgress { get; }
        bool FaqOpenedOnce { get; set; }
        bool ThankYouOpenedOnce { get; set; }
        bool PurchaseTabInfoShownOnce { get; set; }
        IReadOnlyDictionary<string, object> DefaultUserValues { get; }
        bool TermsOfServiceAccepted { get; set; }
        bool DataPrivacySettingsShown { get; set; }
        bool AllowPersonalizedAds { get; set; }
        bool AllowAnalyticsTracking { get; set; }
        bool AllowCrashesTracking { get; set; }
        bool AllowPushMessages { get; set; }
        string SelectedLanguage { get; set; }
        Theme SelectedAppTheme { get; set; }
        bool KeepScreenActive { get; set; }
        int ActiveSaveSlot { get; set; }
        string ActiveMode { get; set; }
        /// <summary>
        /// MapInteraction is a flags enum, so one setting can hold several gestures.
        /// </summary>
        MapInteraction MapInteraction { get; set; }
        bool OnlyTopMapMarker { get; set; }
        /// <summary>
        /// Combines a side bit with icon and button bits; see MapLevelSelector.
        /// </summary>
        MapLevelSelector MapLevelSelector { get; set; }
        bool ShowAddUserMarker { get; set; }
        MapInteraction AddUserMarkerAction { get; set; }
        bool ShowMapZoomSlider { get; set; }
        bool StoreMapPositions { get; set; }
        bool RenderMapWithGPU { get; set; }
        bool UseHapticFeedback { get; set; }
        bool ShowCrosshair { get; set; }
        bool ShowChecklistSummary { get; set; }
        float FlowColumnWidth { get; set; }
        bool UseCloudSync { get; set; }
        string CrossPlatformSyncID { get; set; }
        bool ListAsSponsor { get; set; }
        string SponsorName { get; set; }
        string SponsorMail { get; set; }
        int AppStartCounter { get; set; }
        bool VerifiedUniqueID { get; set; }

        void Init(Mode defaultMode);
        /// <summary>
        /// The key is one of the CloudSyncKeys names, and the value is that setting's stored
        /// string.
        /// </summary>
        string GetValueForCloudSyncKey(string key);
        void SetValueForCloudSyncKey(string key, string value);
        void SetProgress(string progressKey, string value);
        /// <summary>
        /// Takes an explicit timestamp; GetProgressTimestamp is the read side for the same progress
        /// key.
        /// </summary>
        void SetProgress(string progressKey, string value, ulong timestamp);
        ulong GetProgressTimestamp(string progressKey);
    }
}
