/*
 * Stores the app's user settings, purchase state and per-save progress on the device. Most values
 * are Xamarin.Essentials Preferences entries keyed by each property's own name, and
 * purchase-related values go through secure storage when the platform supports it. Defaults for
 * user-editable settings come from the DefaultUserValues map built by Init, which the constructor
 * calls first and which should be called again with a mode before mode-dependent values are read.
 * Progress and marker JSON strings change only through SetProgress, which keeps a per-key
 * timestamp map and ignores older data. Turning UseCloudSync on or off merges those six records
 * with the cloud service in a background task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EoWCompanion.Resources;
using MvvmCross;
using EoWCompanion.Core.Helpers;
using MarcTron.Plugin;
using Plugin.SecureStorage;
using MvvmCross.Plugin.Messenger;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Repositories;

namespace EoWCompanion.Core.Model.Settings
{
    public class AppSettings : IAppSettings
    {
        /// <summary>
        /// Used by the secure-storage helpers and IsValidJson to record read, write and parse
        /// failures; none of those failures is rethrown.
        /// </summary>
        private readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Receives the AppEvent notices published by the progress and marker setters. It is
        /// assigned after Init runs in the constructor, so Init must not depend on it.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Used only by the UseCloudSync setter, which checks SupportCloudSync before starting any
        /// exchange.
        /// </summary>
        private readonly ICloudSyncService _cloudSyncService;

        /// <summary>
        /// Set to true by Init once the default mode key is non-null. Nothing in this class sets it
        /// back to false, so once true it stays true for the life of the instance.
        /// </summary>
        public bool AppSettingsFullyInitialized
        {
            get;
            private set;
        }        

        /// <summary>
        /// This flag determines if secure storage was already accessed once. This property cannot be transfered in cloud sync
        /// </summary>
        public bool SecureStorageInUse
        {
            get
            {
                // Defaults to true, so a fresh install tries secure storage first. The helpers
                // below switch it to false after certain read or write errors, and no code here
                // switches it back on.
                return Preferences.Get(nameof(SecureStorageInUse), true);
            }
            set
            {
                Preferences.Set(nameof(SecureStorageInUse), value);
            }
        }

        public int DataDatabaseVersion
        {
            get
            {
                // Reads 0 until a version has been written.
                return Preferences.Get(nameof(DataDatabaseVersion), 0);
            }
            set
            {
                Preferences.Set(nameof(DataDatabaseVersion), value);
            }
        }

        /// <summary>
        /// Unique Device identifier. This property cannot be transfered in cloud sync
        /// </summary>
        public string UniqueDeviceID
        {
            get
            {
                // An empty result means no ID has been stored yet, which triggers generation
                // below.
                string deviceID = Preferences.Get(nameof(UniqueDeviceID), string.Empty);
                if (string.IsNullOrEmpty(deviceID))
                {
                    // Generated lazily on the first read and persisted at once, so later reads
                    // return the same GUID until Preferences is cleared.
                    deviceID = Guid.NewGuid().ToString();
                    Preferences.Set(nameof(UniqueDeviceID), deviceID);
                }
                return deviceID;
            }
        }

        public MapSettings MapSettings
        {
            get
            {
                MapSettings mapSettings = new MapSettings();
                // The "{}" fallback makes a fresh install load an empty object. Each read builds a
                // new instance, so changes made to it persist only once it is assigned back
                // through the setter, as StoreMapPositions does.
                string settingString = Preferences.Get(nameof(MapSettings), "{}");
                if (IsValidJson(settingString))
                {
                    mapSettings.Load(settingString);
                }
                return mapSettings;
            }
            set
            {
                var value2Save = value.Save();
                // Output of Save that fails validation is dropped without notice, leaving the
                // previously stored JSON in place.
                if (IsValidJson(value2Save))
                {
                    Preferences.Set(nameof(MapSettings), value2Save);
                }
            }
        }

        public SafeDictionary<string, object> ChecklistSettings
        {
            get
            {
                // A new dictionary is produced on every read, so mutating it has no effect until
                // the whole dictionary is assigned back.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<SafeDictionary<string, object>>(Preferences.Get(nameof(ChecklistSettings), "{}"));
            }
            set
            {
                // The whole dictionary is serialized and replaces the stored text in one write.
                Preferences.Set(nameof(ChecklistSettings), Newtonsoft.Json.JsonConvert.SerializeObject(value));
            }
        }

        public bool IsAboUnlock
        {
            get
            {
                // Read through the secure helper; on a read error it writes false back and returns
                // false.
                return GetSecureStorageValue(nameof(IsAboUnlock), false);
            }
            set
            {
                SetSecureStorageValue(nameof(IsAboUnlock), value);
            }
        }

        public bool RequiresNewPurchaseValidation
        {
            get
            {
                return GetSecureStorageValue(nameof(RequiresNewPurchaseValidation), false);
            }
            set
            {
                SetSecureStorageValue(nameof(RequiresNewPurchaseValidation), value);
            }
        }

        public SafeDictionary<string, string> UnlockVerifyData
        {
            get
            {
                // The "{}" default deserializes to an empty dictionary when nothing has been
                // stored yet.
                return GetSecureStorageValue(nameof(UnlockVerifyData), "{}", JsonConvert.DeserializeObject<SafeDictionary<string, string>>);
            }
            set
            {
                // Serialized to a JSON object before being stored, matching the "{}" form the
                // getter expects.
                SetSecureStorageValue(nameof(UnlockVerifyData), value);
            }
        }

        public HashSet<string> OpenPurchases
        {
            get
            {
                // The "[]" default deserializes to an empty set; stored data is a JSON array such
                // as ["x","y"].
                return GetSecureStorageValue(nameof(OpenPurchases), "[]", JsonConvert.DeserializeObject<HashSet<string>>);
            }
            set
            {
                // Written as a JSON array through the generic secure setter. The same holds for
                // PurchasedUnlocks below.
                SetSecureStorageValue(nameof(OpenPurchases), value);
            }
        }

        public HashSet<string> PurchasedUnlocks
        {
            get
            {
                return GetSecureStorageValue(nameof(PurchasedUnlocks), "[]", JsonConvert.DeserializeObject<HashSet<string>>);
            }
            set
            {
                SetSecureStorageValue(nameof(PurchasedUnlocks), value);
            }
        }

        public bool RemoveAds
        {
            get
            {
                return GetSecureStorageValue(nameof(RemoveAds), false);
            }
            set
            {
                SetSecureStorageValue(nameof(RemoveAds), value);
                // Keeps the ad plugin in step with the stored flag. The getter does not touch the
                // plugin, so plugin state changes only when this property is assigned.
                CrossMTAdmob.Current.IsEnabled = !value;
            }
        }      

        /// <summary>
        /// Left out when this object is serialized with Json.NET. These progress strings travel
        /// through the cloud sync methods instead, and their setters are private so that every
        /// write goes through SetProgress.
        /// </summary>
        [JsonIgnore]
        public string UserMarkers
        {
            get
            {
                return Preferences.Get(nameof(UserMarkers), "[]");
            }
            private set
            {
                // Compares the raw incoming value with the stored text before any substitution
                // happens.
                bool changed = UserMarkers != value;
                // Empty or malformed input is stored as "[]", so the getter always yields JSON
                // array text; for example "abc" is stored as "[]".
                string valueToStore = string.IsNullOrEmpty(value) || !(IsValidJson(value)) ? "[]" : value;
                Preferences.Set(nameof(UserMarkers), valueToStore);
                // The marker repository is notified on every write, whether or not the text
                // changed, and before the event is published.
                Mvx.IoCProvider.Resolve<IMapEntryDatabaseRepository>().UserMarkersChanged();
                // The event names the property, so subscribers can tell which record changed.
                if (changed) { _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.UserMarkersChanged, nameof(UserMarkers))); }
            }
        }

        [JsonIgnore]
        public string Progress
        {
            get
            {
                return Preferences.Get(nameof(Progress), "{}");
            }
            private set
            {
                bool changed = Progress != value;
                // Follows the same pattern as UserMarkers, but with "{}" as the fallback because
                // this record is a JSON object. The repository is not notified here.
                string valueToStore = string.IsNullOrEmpty(value) || !(IsValidJson(value)) ? "{}" : value;
                Preferences.Set(nameof(Progress), valueToStore);
                if (changed) { _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.ProgressChanged, nameof(Progress))); }
            }
        }

        [JsonIgnore]
        public string EchoProgress
        {
            get
            {
                return Preferences.Get(nameof(EchoProgress), "{}");
            }
            private set
            {
                bool changed = EchoProgress != value;
                // Empty or malformed input is replaced by "{}", as in Progress.
                string valueToStore = string.IsNullOrEmpty(value) || !(IsValidJson(value)) ? "{}" : value;
                Preferences.Set(nameof(EchoProgress), valueToStore);
                if (changed) { _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.EchoProgressChanged, nameof(EchoProgress))); }
            }
        }

        [JsonIgnore]
        public string AutomatonProgress
        {
            get
            {
                return Preferences.Get(nameof(AutomatonProgress), "{}");
            }
            private set
            {
                bool changed = AutomatonProgress != value;
                // Empty or malformed input is replaced by "{}", as in Progress.
                string valueToStore = string.IsNullOrEmpty(value) || !(IsValidJson(value)) ? "{}" : value;
                Preferences.Set(nameof(AutomatonProgress), valueToStore);
                if (changed) { _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.AutomatonProgressChanged, nameof(AutomatonProgress))); }
            }
        }

        [JsonIgnore]
        public string SmoothieRecipeProgress
        {
            get
            {
                return Preferences.Get(nameof(SmoothieRecipeProgress), "{}");
            }
            private set
            {
                bool changed = SmoothieRecipeProgress != value;
                // Empty or malformed input is replaced by "{}", as in Progress.
                string valueToStore = string.IsNullOrEmpty(value) || !(IsValidJson(value)) ? "{}" : value;
                Preferences.Set(nameof(SmoothieRecipeProgress), valueToStore);
                if (changed) { _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.SmoothieRecipeProgressChanged, nameof(SmoothieRecipeProgress))); }
            }
        }

        [JsonIgnore]
        public string AmiiboProgress
        {
            get
            {
                return Preferences.Get(nameof(AmiiboProgress), "{}");
            }
            private set
            {
                bool changed = AmiiboProgress != value;
                string valueToStore = string.IsNullOrEmpty(value) || !(IsValidJson(value)) ? "{}" : value;
                Preferences.Set(nameof(AmiiboProgress), valueToStore);
                // This record publishes the AmiiboChanged event kind rather than one named after
                // the property.
                if (changed) { _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.AmiiboChanged, nameof(AmiiboProgress))); }
            }
        }

        public bool FaqOpenedOnce
        {
            get
            {
                // The one-time flags here are plain Preferences entries with a literal false
                // default rather than entries in DefaultUserValues.
                return Preferences.Get(nameof(FaqOpenedOnce), false);
            }
            set
            {
                Preferences.Set(nameof(FaqOpenedOnce), value);
            }
        }

        public bool ThankYouOpenedOnce
        {
            get
            {
                return Preferences.Get(nameof(ThankYouOpenedOnce), false);
            }
            set
            {
                Preferences.Set(nameof(ThankYouOpenedOnce), value);
            }
        }

        public bool PurchaseTabInfoShownOnce
        {
            get
            {
                return Preferences.Get(nameof(PurchaseTabInfoShownOnce), false);
            }
            set
            {
                Preferences.Set(nameof(PurchaseTabInfoShownOnce), value);
            }
        }

        /// <summary>
        /// Replaced as a whole by Init. The getters below index it by property name, so every key
        /// they read must exist in the map, or the indexer throws KeyNotFoundException.
        /// </summary>
        [JsonIgnore]
        public IReadOnlyDictionary<string, object> DefaultUserValues
        {
            get;
            private set;
        }

        public bool TermsOfServiceAccepted
        {
            get
            {
                // Preferences.Get returns the default only while the key is absent. Once a value
                // has been stored it wins, even if Init later supplies a different default.
                return Preferences.Get(nameof(TermsOfServiceAccepted), (bool)DefaultUserValues[nameof(TermsOfServiceAccepted)]);
            }
            set
            {
                // Writes only when the value differs from what the getter currently returns, so
                // reassigning the same value leaves storage untouched.
                SetValueIfDifferent(TermsOfServiceAccepted, nameof(TermsOfServiceAccepted), value);
            }
        }

        public bool DataPrivacySettingsShown
        {
            get
            {
                return Preferences.Get(nameof(DataPrivacySettingsShown), (bool)DefaultUserValues[nameof(DataPrivacySettingsShown)]);
            }
            set
            {
                SetValueIfDifferent(DataPrivacySettingsShown, nameof(DataPrivacySettingsShown), value);
            }
        }

        public bool AllowPersonalizedAds
        {
            get
            {
                return Preferences.Get(nameof(AllowPersonalizedAds), (bool)DefaultUserValues[nameof(AllowPersonalizedAds)]);
            }
            set
            {
                // Also passes the choice to the ad plugin, so ad personalization follows the
                // setting as soon as it changes.
                Preferences.Set(nameof(AllowPersonalizedAds), value);
                CrossMTAdmob.Current.UserPersonalizedAds = value;
            }
        }

        public bool AllowAnalyticsTracking
        {
            get
            {
                return Preferences.Get(nameof(AllowAnalyticsTracking), (bool)DefaultUserValues[nameof(AllowAnalyticsTracking)]);
            }
            set
            {
                Preferences.Set(nameof(AllowAnalyticsTracking), value);
            }
        }

        public bool AllowCrashesTracking
        {
            get
            {
                return Preferences.Get(nameof(AllowCrashesTracking), (bool)DefaultUserValues[nameof(AllowCrashesTracking)]);
            }
            set
            {
                Preferences.Set(nameof(AllowCrashesTracking), value);
            }
        }

        public bool AllowPushMessages
        {
            get
            {
                return Preferences.Get(nameof(AllowPushMessages), (bool)DefaultUserValues[nameof(AllowPushMessages)]);
            }
            set
            {
                Preferences.Set(nameof(AllowPushMessages), value);
            }
        }

        public string SelectedLanguage
        {
            get
            {
                // The default is null, so this returns null until a language has been chosen and
                // stored.
                return Preferences.Get(nameof(SelectedLanguage), DefaultUserValues[nameof(SelectedLanguage)]?.ToString());
            }
            set
            {
                SetValueIfDifferent(SelectedLanguage, nameof(SelectedLanguage), value);
            }
        }

        public Theme SelectedAppTheme
        {
            get
            {
                // Enums are stored by member name; for example Theme.System is stored as "System"
                // and parsed back. A stored name that no longer matches a member makes Enum.Parse
                // throw ArgumentException.
                return (Theme)Enum.Parse(typeof(Theme), Preferences.Get(nameof(SelectedAppTheme), DefaultUserValues[nameof(SelectedAppTheme)].ToString()));
            }
            set
            {
                // Stored as the member name so that the Enum.Parse call in the getter can read it
                // back.
                Preferences.Set(nameof(SelectedAppTheme), value.ToString());
            }
        }

        public bool KeepScreenActive
        {
            get
            {
                return Preferences.Get(nameof(KeepScreenActive), (bool)DefaultUserValues[nameof(KeepScreenActive)]);
            }
            set
            {
                SetValueIfDifferent(KeepScreenActive, nameof(KeepScreenActive), value);
            }
        }

        public int ActiveSaveSlot
        {
            get
            {
                // The default is a boxed int 1, which Convert.ToInt32 turns into the fallback
                // slot.
                return Preferences.Get(nameof(ActiveSaveSlot), Convert.ToInt32(DefaultUserValues[nameof(ActiveSaveSlot)]));
            }
            set
            {
                SetValueIfDifferent(ActiveSaveSlot, nameof(ActiveSaveSlot), value);
            }
        }

        public string ActiveMode
        {
            get
            {
                // The default is the defaultMode?.Key value passed to Init, and ToString is called
                // on it. When nothing is stored, Init must therefore have been given a mode with a
                // non-null Key before this is read.
                return Preferences.Get(nameof(ActiveMode), DefaultUserValues[nameof(ActiveMode)].ToString());
            }
            set
            {
                SetValueIfDifferent(ActiveMode, nameof(ActiveMode), value);
            }
        }

        public MapInteraction MapInteraction
        {
            get
            {
                // Parsed like SelectedAppTheme. With nothing stored, the default name "SingleTap"
                // is parsed back.
                return (MapInteraction)Enum.Parse(typeof(MapInteraction), Preferences.Get(nameof(MapInteraction), DefaultUserValues[nameof(MapInteraction)].ToString()));
            }
            set
            {
                Preferences.Set(nameof(MapInteraction), value.ToString());
            }
        }

        public bool OnlyTopMapMarker
        {
            get
            {
                return Preferences.Get(nameof(OnlyTopMapMarker), (bool)DefaultUserValues[nameof(OnlyTopMapMarker)]);
            }
            set
            {
                SetValueIfDifferent(OnlyTopMapMarker, nameof(OnlyTopMapMarker), value);
            }
        }

        public MapLevelSelector MapLevelSelector
        {
            get
            {
                // The default LeftBoth is stored and parsed by its member name, like the other
                // enum settings.
                return (MapLevelSelector)Enum.Parse(typeof(MapLevelSelector), Preferences.Get(nameof(MapLevelSelector), DefaultUserValues[nameof(MapLevelSelector)].ToString()));
            }
            set
            {
                Preferences.Set(nameof(MapLevelSelector), value.ToString());
            }
        }

        public bool ShowAddUserMarker
        {
            get
            {
                return Preferences.Get(nameof(ShowAddUserMarker), (bool)DefaultUserValues[nameof(ShowAddUserMarker)]);
            }
            set
            {
                SetValueIfDifferent(ShowAddUserMarker, nameof(ShowAddUserMarker), value);
            }
        }

        public MapInteraction AddUserMarkerAction
        {
            get
            {
                // This shares the MapInteraction enum but has its own key, so it is stored
                // independently of the MapInteraction setting.
                return (MapInteraction)Enum.Parse(typeof(MapInteraction), Preferences.Get(nameof(AddUserMarkerAction), DefaultUserValues[nameof(AddUserMarkerAction)].ToString()));
            }
            set
            {
                Preferences.Set(nameof(AddUserMarkerAction), value.ToString());
            }
        }

        public bool ShowMapZoomSlider
        {
            get
            {
                return Preferences.Get(nameof(ShowMapZoomSlider), (bool)DefaultUserValues[nameof(ShowMapZoomSlider)]);
            }
            set
            {
                SetValueIfDifferent(ShowMapZoomSlider, nameof(ShowMapZoomSlider), value);
            }
        }

        public bool StoreMapPositions
        {
            get
            {
                return Preferences.Get(nameof(StoreMapPositions), (bool)DefaultUserValues[nameof(StoreMapPositions)]);
            }
            set
            {
                SetValueIfDifferent(StoreMapPositions, nameof(StoreMapPositions), value);

                // Turning storage off discards saved map positions. The copy is read, cleared and
                // written back because the getter returns a new instance each time. This runs on
                // every false assignment, even when the setting was already false.
                if (!value)
                {
                    var mapSettings = MapSettings;
                    mapSettings.Positions.Clear();
                    MapSettings = mapSettings;
                }
            }
        }

        public bool RenderMapWithGPU
        {
            get
            {
                return Preferences.Get(nameof(RenderMapWithGPU), (bool)DefaultUserValues[nameof(RenderMapWithGPU)]);
            }
            set
            {
                SetValueIfDifferent(RenderMapWithGPU, nameof(RenderMapWithGPU), value);
            }
        }

        public bool UseHapticFeedback
        {
            get
            {
                return Preferences.Get(nameof(UseHapticFeedback), (bool)DefaultUserValues[nameof(UseHapticFeedback)]);
            }
            set
            {
                SetValueIfDifferent(UseHapticFeedback, nameof(UseHapticFeedback), value);
            }
        }

        public bool ShowCrosshair
        {
            get
            {
                return Preferences.Get(nameof(ShowCrosshair), (bool)DefaultUserValues[nameof(ShowCrosshair)]);
            }
            set
            {
                SetValueIfDifferent(ShowCrosshair, nameof(ShowCrosshair), value);
            }
        }

        public bool ShowChecklistSummary
        {
            get
            {
                return Preferences.Get(nameof(ShowChecklistSummary), (bool)DefaultUserValues[nameof(ShowChecklistSummary)]);
            }
            set
            {
                SetValueIfDifferent(ShowChecklistSummary, nameof(ShowChecklistSummary), value);
            }
        }

        public float FlowColumnWidth
        {
            get
            {
                // The default is boxed as a float, so the unboxing cast (float) succeeds; a boxed
                // double in that entry would make the cast throw InvalidCastException.
                return Preferences.Get(nameof(FlowColumnWidth), (float)DefaultUserValues[nameof(FlowColumnWidth)]);
            }
            set
            {
                SetValueIfDifferent(FlowColumnWidth, nameof(FlowColumnWidth), value);
            }
        }

        public bool UseCloudSync
        {
            get
            {
                return Preferences.Get(nameof(UseCloudSync), (bool)DefaultUserValues[nameof(UseCloudSync)]);
            }
            set
            {
                // The merge starts only when the stored flag actually changes, and in either
                // direction: switching sync off also triggers it when the service supports cloud
                // sync.
                var valueChanged = SetValueIfDifferent(UseCloudSync, nameof(UseCloudSync), value);

                if (valueChanged && _cloudSyncService.SupportCloudSync)
                {
                    // Not awaited, so the setter returns at once and exceptions inside the task
                    // never reach the caller.
                    Task.Run(async() =>
                    {
                        // Mode and slot are captured once, so all six records use the same save
                        // slot even if the user switches slots while the task runs.
                        var mode = ActiveMode;
                        var saveSlot = ActiveSaveSlot;

                        //request user markers, if remote timestamp is newer, use the remote data instead
                        var cloudUserMarkers = await _cloudSyncService.ReceiveCloudRecord(nameof(UserMarkers), mode, saveSlot);
                        // SetProgress applies the remote value only if its timestamp is not older
                        // than the local one. For example, with local 100 and remote 200 the
                        // remote text is stored and the local timestamp becomes 200; with local
                        // 300 and remote 200 nothing changes.
                        SetProgress(nameof(UserMarkers), cloudUserMarkers.Value, cloudUserMarkers.Timestamp);

                        // Read after the merge, so it reflects whichever side won. A result of 0
                        // means the record has never been written locally, and nothing is pushed.
                        var localUserMarkersTimestamp = GetProgressTimestamp(nameof(UserMarkers));
                        if (localUserMarkersTimestamp > 0)
                        {
                            // Pushes the winning copy back with its own timestamp, so the cloud
                            // ends up holding the same value; in the local-300 example the local
                            // text is sent with 300.
                            await _cloudSyncService.StoreCloudRecord(nameof(UserMarkers), mode, saveSlot, UserMarkers, localUserMarkersTimestamp);
                        }

                        //request progress, if remote timestamp is newer, use the remote data instead
                        var cloudProgress = await _cloudSyncService.ReceiveCloudRecord(nameof(Progress), mode, saveSlot);
                        // The same receive, merge and push sequence repeats for Progress and the
                        // four records after it, one after another.
                        SetProgress(nameof(Progress), cloudProgress.Value, cloudProgress.Timestamp);

                        var localProgressTimestamp = GetProgressTimestamp(nameof(Progress));
                        if (localProgressTimestamp > 0)
                        {
                            // Sends the current local Progress text, which may now be the text
                            // just received from the cloud.
                            await _cloudSyncService.StoreCloudRecord(nameof(Progress), mode, saveSlot, Progress, localProgressTimestamp);
                        }

                        //request echo progress, if remote timestamp is newer, use the remote data instead
                        var cloudEchoProgress = await _cloudSyncService.ReceiveCloudRecord(nameof(EchoProgress), mode, saveSlot);
                        SetProgress(nameof(EchoProgress), cloudEchoProgress.Value, cloudEchoProgress.Timestamp);

                        var localEchoProgressTimestamp = GetProgressTimestamp(nameof(EchoProgress));
                        if (localEchoProgressTimestamp > 0)
                        {
                            await _cloudSyncService.StoreCloudRecord(nameof(EchoProgress), mode, saveSlot, EchoProgress, localEchoProgressTimestamp);
                        }

                        //request automaton progress, if remote timestamp is newer, use the remote data instead
                        var cloudAutomatonProgress = await _cloudSyncService.ReceiveCloudRecord(nameof(AutomatonProgress), mode, saveSlot);
                        SetProgress(nameof(AutomatonProgress), cloudAutomatonProgress.Value, cloudAutomatonProgress.Timestamp);

                        var localAutomatonProgressTimestamp = GetProgressTimestamp(nameof(AutomatonProgress));
                        if (localAutomatonProgressTimestamp > 0)
                        {
                            await _cloudSyncService.StoreCloudRecord(nameof(AutomatonProgress), mode, saveSlot, AutomatonProgress, localAutomatonProgressTimestamp);
                        }

                        //request smoothie recipe progress, if remote timestamp is newer, use the remote data instead
                        var cloudSmoothieRecipeProgress = await _cloudSyncService.ReceiveCloudRecord(nameof(SmoothieRecipeProgress), mode, saveSlot);
                        SetProgress(nameof(SmoothieRecipeProgress), cloudSmoothieRecipeProgress.Value, cloudSmoothieRecipeProgress.Timestamp);

                        var localSmoothieRecipeProgressTimestamp = GetProgressTimestamp(nameof(SmoothieRecipeProgress));
                        if (localSmoothieRecipeProgressTimestamp > 0)
                        {
                            await _cloudSyncService.StoreCloudRecord(nameof(SmoothieRecipeProgress), mode, saveSlot, SmoothieRecipeProgress, localSmoothieRecipeProgressTimestamp);
                        }

                        //request amiibo progress, if remote timestamp is newer, use the remote data instead
                        var cloudAmiiboProgress = await _cloudSyncService.ReceiveCloudRecord(nameof(AmiiboProgress), mode, saveSlot);
                        SetProgress(nameof(AmiiboProgress), cloudAmiiboProgress.Value, cloudAmiiboProgress.Timestamp);

                        var localAmiiboTimestamp = GetProgressTimestamp(nameof(AmiiboProgress));
                        if (localAmiiboTimestamp > 0)
                        {
                            // This is the last of the six records; the task ends after this push.
                            await _cloudSyncService.StoreCloudRecord(nameof(AmiiboProgress), mode, saveSlot, AmiiboProgress, localAmiiboTimestamp);
                        }
                    });
                }
            }
        }

        public string CrossPlatformSyncID
        {
            get
            {                
                // The default is null, so this returns null until an ID has been stored.
                return Preferences.Get(nameof(CrossPlatformSyncID), DefaultUserValues[nameof(CrossPlatformSyncID)]?.ToString());
            }
            set
            {
                // Uses the string overload, so a different ID is written and an identical one is
                // skipped.
                SetValueIfDifferent(CrossPlatformSyncID, nameof(CrossPlatformSyncID), value);
            }
        }

        public bool ListAsSponsor
        {
            get
            {
                // The sponsor values are plain Preferences entries with literal defaults and are
                // not part of DefaultUserValues.
                return Preferences.Get(nameof(ListAsSponsor), false);
            }
            set
            {
                Preferences.Set(nameof(ListAsSponsor), value);
            }
        }

        public string SponsorName
        {
            get
            {
                return Preferences.Get(nameof(SponsorName), string.Empty);
            }
            set
            {
                Preferences.Set(nameof(SponsorName), value);
            }
        }

        public string SponsorMail
        {
            get
            {
                return Preferences.Get(nameof(SponsorMail), string.Empty);
            }
            set
            {
                Preferences.Set(nameof(SponsorMail), value);
            }
        }

        /// <summary>
        /// Determines, how often the app was started
        /// </summary>
        public int AppStartCounter
        {
            get
            {
                // This class only stores the number, which reads 0 before the first write.
                return Preferences.Get(nameof(AppStartCounter), 0);
            }
            set
            {
                Preferences.Set(nameof(AppStartCounter), value);
            }
        }

        public bool VerifiedUniqueID
        {
            get
            {
                return Preferences.Get(nameof(VerifiedUniqueID), false);
            }
            set
            {
                Preferences.Set(nameof(VerifiedUniqueID), value);
            }
        }

        public AppSettings(IMvxMessenger messenger, ICloudSyncService cloudSyncService)
        {
            // Runs first so that DefaultUserValues exists before any getter is used. With a null
            // mode the ActiveMode default is null, and AppSettingsFullyInitialized stays false
            // until Init is called again with a mode.
            Init(null);
            _messenger = messenger;
            _cloudSyncService = cloudSyncService;
        }

        public void Init(Mode defaultMode)
        {
            // Each call replaces the whole map. The values are boxed with the exact types the
            // getters cast or convert to: bool, int, float, enum or string.
            DefaultUserValues = new Dictionary<string, object>()
            {
                { nameof(TermsOfServiceAccepted), false },
                { nameof(DataPrivacySettingsShown), false },
                { nameof(AllowPersonalizedAds), true },
                { nameof(AllowAnalyticsTracking), true },
                { nameof(AllowCrashesTracking), true },
                { nameof(AllowPushMessages), true },
                { nameof(SelectedLanguage), null },
                { nameof(SelectedAppTheme), Theme.System },
                { nameof(KeepScreenActive), false },
                { nameof(ActiveSaveSlot), 1 },
                { nameof(ActiveMode), defaultMode?.Key },
                { nameof(MapInteraction), MapInteraction.SingleTap },
                { nameof(OnlyTopMapMarker), false },
                { nameof(MapLevelSelector), MapLevelSelector.LeftBoth },
                { nameof(ShowAddUserMarker), true },
                { nameof(AddUserMarkerAction), MapInteraction.SingleTap },
                { nameof(ShowMapZoomSlider), true },
                { nameof(StoreMapPositions), true },
                { nameof(RenderMapWithGPU), true },
                { nameof(UseHapticFeedback), true },
                { nameof(ShowCrosshair), false },
                { nameof(ShowChecklistSummary), true },
                { nameof(FlowColumnWidth), 1.0F },
                { nameof(UseCloudSync), true },
                { nameof(CrossPlatformSyncID), null }
            };

            // Only the mode key decides whether the settings count as fully initialized.
            if (DefaultUserValues[nameof(ActiveMode)] != null)
            {
                AppSettingsFullyInitialized = true;
            }
        }

        /// <summary>
        /// Maps a cloud record name to its current local JSON text; any other key returns null.
        /// </summary>
        public string GetValueForCloudSyncKey(string key)
        {
            switch (key)
            {                
                case nameof(UserMarkers):
                    return UserMarkers;

                case nameof(Progress):
                    return Progress;

                case nameof(EchoProgress):
                    return EchoProgress;

                case nameof(AutomatonProgress):
                    return AutomatonProgress;

                case nameof(SmoothieRecipeProgress):
                    return SmoothieRecipeProgress;

                case nameof(AmiiboProgress):
                    return AmiiboProgress;

                default:
                    return null;
            }
        }

        public void SetValueForCloudSyncKey(string key, string value)
        {
            // Each incoming value is stamped with the current time through the two-argument
            // SetProgress, so it is applied unless the stored timestamp for that key is later.
            // Unknown keys are ignored.
            switch (key)
            {                
                case nameof(UserMarkers):
                    SetProgress(nameof(UserMarkers), value);
                    break;

                case nameof(Progress):
                    SetProgress(nameof(Progress), value);
                    break;

                case nameof(EchoProgress):
                    SetProgress(nameof(EchoProgress), value);
                    break;

                case nameof(AutomatonProgress):
                    SetProgress(nameof(AutomatonProgress), value);
                    break;

                case nameof(SmoothieRecipeProgress):
                    SetProgress(nameof(SmoothieRecipeProgress), value);
                    break;

                case nameof(AmiiboProgress):
                    SetProgress(nameof(AmiiboProgress), value);
                    break;

                default:
                    break;
            }
        }

        public void SetProgress(string progressKey, string value)
        {
            // The timestamp comes from TimestampHelper, so locally made changes count as the
            // newest data at the moment they are written.
            SetProgress(progressKey, value, TimestampHelper.GetCurrentUnixTimestamp());
        }

        public void SetProgress(string progressKey, string value, ulong timestamp)
        {
            // The timestamps for all six records live together in one JSON object under
            // "DataTimestamps", for example {"Progress":120,"UserMarkers":95}.
            var dataTimestamps = JsonConvert.DeserializeObject<SafeDictionary<string, ulong>>(Preferences.Get("DataTimestamps", "{}"));

            // Only a strictly newer stored timestamp blocks the write. With 120 stored, an
            // incoming 120 is applied, 119 is ignored, and a key with no stored timestamp is
            // always applied.
            if (dataTimestamps.ContainsKey(progressKey) && dataTimestamps[progressKey] > timestamp)
            {
                return;
            }

            // The timestamp is saved before the property setter runs, so it is already stored when
            // that setter publishes its event. Keys outside the six listed store neither a
            // timestamp nor a value.
            switch (progressKey)
            {
                case nameof(Progress):
                    SetDataTimestamp(progressKey, timestamp, dataTimestamps);
                    Progress = value;
                    break;

                case nameof(EchoProgress):
                    SetDataTimestamp(progressKey, timestamp, dataTimestamps);
                    EchoProgress = value;
                    break;

                case nameof(AutomatonProgress):
                    SetDataTimestamp(progressKey, timestamp, dataTimestamps);
                    AutomatonProgress = value;
                    break;

                case nameof(SmoothieRecipeProgress):
                    SetDataTimestamp(progressKey, timestamp, dataTimestamps);
                    SmoothieRecipeProgress = value;
                    break;

                case nameof(AmiiboProgress):
                    SetDataTimestamp(progressKey, timestamp, dataTimestamps);
                    AmiiboProgress = value;
                    break;

                case nameof(UserMarkers):
                    SetDataTimestamp(progressKey, timestamp, dataTimestamps);
                    UserMarkers = value;
                    break;
            }
        }

        public ulong GetProgressTimestamp(string progressKey)
        {
            // Deserializes the full timestamp map on every call.
            var dataTimestamps = Newtonsoft.Json.JsonConvert.DeserializeObject<SafeDictionary<string, ulong>>(Preferences.Get("DataTimestamps", "{}"));
            ulong timestamp;
            if (dataTimestamps.TryGetValue(progressKey, out timestamp))
            {
                return timestamp;
            }
            else
            {
                // A missing key yields 0, which the UseCloudSync merge treats as nothing to push.
                return 0;
            }
        }

        private static void SetDataTimestamp(string progressKey, ulong timestamp, SafeDictionary<string, ulong> dataTimestamps)
        {
            // Mutates the map passed in and reserializes all of it, so the caller must pass the
            // map it has just read, or the timestamps of other keys would be overwritten with
            // stale ones.
            dataTimestamps[progressKey] = timestamp;
            Preferences.Set("DataTimestamps", Newtonsoft.Json.JsonConvert.SerializeObject(dataTimestamps));
        }

        /// <summary>
        /// currentValue is the getter's result, including its default, so a value equal to the
        /// default is not written while the key is absent. The returned flag tells UseCloudSync
        /// whether to start syncing.
        /// </summary>
        private bool SetValueIfDifferent(bool currentValue, string key, bool value)
        {
            if (currentValue != value)
            {
                Preferences.Set(key, value);
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool SetValueIfDifferent(float currentValue, string key, float value)
        {
            // Uses a tolerance: changing 1.0 to 1.00005 differs by 0.00005, so nothing is written
            // and false is returned, while 1.0 to 1.5 is written.
            if (System.Math.Abs(currentValue - value) > 0.0001)
            {
                Preferences.Set(key, value);
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool SetValueIfDifferent(int currentValue, string key, int value)
        {
            if (currentValue != value)
            {
                Preferences.Set(key, value);
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool SetValueIfDifferent(string currentValue, string key, string value)
        {
            // Compares strings by value, so null and "" count as different and trigger a write.
            if (currentValue != value)
            {
                Preferences.Set(key, value);
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Keychain Helpers

        /// <summary>
        /// Bools are kept in secure storage as text; the default is passed as "True" or "False".
        /// </summary>
        private bool GetSecureStorageValue(string key, bool defaultValue)
        {
            try
            {
                if (CrossSecureStorage.IsSupported && SecureStorageInUse)
                {
                    // Convert.ToBoolean accepts "True" or "false" in any case; any other text
                    // throws FormatException, which is handled below.
                    return Convert.ToBoolean(CrossSecureStorage.Current.GetValue(key, defaultValue.ToString()));
                }
                else
                {
                    // Used when secure storage is unsupported or has been switched off, in which
                    // case the value is a typed Preferences bool.
                    return Preferences.Get(key, defaultValue);
                }
            }
            catch (FormatException ex)
            {
                _logger.Warn(ex, "Coult not read value for key " + key);

                // Writes the default back so the next read succeeds. If secure storage is still in
                // use, the write goes there.
                SetSecureStorageValue(key, defaultValue);
                return defaultValue;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Coult not read value for key " + key);

                SetSecureStorageValue(key, defaultValue);
                return defaultValue;
            }
        }

        private string GetSecureStorageValue(string key, string defaultValue)
        {
            try
            {
                if (CrossSecureStorage.IsSupported && SecureStorageInUse)
                {
                    // Returns the stored text or the supplied default; the string overload
                    // performs no conversion itself.
                    return CrossSecureStorage.Current.GetValue(key, defaultValue);
                }
                else
                {
                    return Preferences.Get(key, defaultValue);
                }
            }
            catch (FormatException ex)
            {
                _logger.Warn(ex, "Coult not read value for key " + key);

                // Only a FormatException switches secure storage off for the whole class, after
                // the current state has been saved.
                bool isKeychainInUse = SecureStorageInUse; // Remember if keychain is currently used.

                SecureStorageInUse = false;
                // With the flag now false, this write goes to Preferences.
                SetSecureStorageValue(key, defaultValue);

                // agian read value if key storage was used previous. Because first read fails
                return isKeychainInUse ? GetSecureStorageValue(key, defaultValue) : defaultValue;
            }
            catch (Exception ex)
            {
                // Other errors leave the storage mode as it is and write the default back.
                _logger.Error(ex, "Coult not read value for key " + key);

                SetSecureStorageValue(key, defaultValue);
                return defaultValue;
            }
        }

        private TResult GetSecureStorageValue<TResult>(string key, string defaultValue, Func<string, TResult> converter)
        {
            try
            {
                // Reads the raw text through the string overload, which has its own fallbacks.
                var stringValue = GetSecureStorageValue(key, defaultValue);

                // Converter failures land in the catches below. Json.NET parse errors are
                // JsonReaderException, not FormatException, so they take the general path, which
                // keeps secure storage on.
                return converter(stringValue);
            }
            catch (FormatException ex)
            {
                _logger.Warn(ex, "Coult not read value for key " + key);

                bool isKeychainInUse = SecureStorageInUse; // Remember if keychain is currently used.

                SecureStorageInUse = false;
                SetSecureStorageValue(key, defaultValue);

                // agian read value if key storage was used previous. Because first read fails
                return isKeychainInUse ? GetSecureStorageValue(key, defaultValue, converter) : converter(defaultValue);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Coult not read value for key " + key);

                SetSecureStorageValue(key, defaultValue);
                // Returns the converted default; for example "[]" becomes an empty HashSet.
                return converter(defaultValue);
            }
        }

        private void SetSecureStorageValue(string key, bool value)
        {
            try
            {
                if (CrossSecureStorage.IsSupported && SecureStorageInUse)
                {
                    // Stored as "True" or "False" text, which the bool reader converts back with
                    // Convert.ToBoolean.
                    CrossSecureStorage.Current.SetValue(key, value.ToString());
                }
                else
                {
                    Preferences.Set(key, value);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Coult not write value for key " + key);

                // Any write failure turns secure storage off for every later read and write, so
                // from then on all secure keys are read from Preferences.
                SecureStorageInUse = false;
                Preferences.Set(key, value);
            }
        }

        private void SetSecureStorageValue(string key, string value)
        {
            try
            {
                if (CrossSecureStorage.IsSupported && SecureStorageInUse)
                {
                    // The string form holds the JSON text produced by the generic overload or by
                    // the defaults.
                    CrossSecureStorage.Current.SetValue(key, value);
                }
                else
                {
                    Preferences.Set(key, value);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Coult not write value for key " + key);

                SecureStorageInUse = false;
                Preferences.Set(key, value);
            }
        }

        private void SetSecureStorageValue<TValue>(string key, TValue value)
        {
            try
            {
                // A set {"a"} becomes ["a"] and a dictionary becomes a JSON object, which matches
                // the "[]" and "{}" defaults the readers pass to their converters.
                var jsonString = JsonConvert.SerializeObject(value);
                SetSecureStorageValue(key, jsonString);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Coult not write value for key " + key);
                Preferences.Set(key, value.ToString());
            }
        }
        #endregion

        private bool IsValidJson(string input)
        {
            // Surrounding whitespace is removed first, so padded JSON text is still accepted.
            input = input.Trim();
            // A cheap shape check runs first: only object or array text reaches the parser, so
            // valid scalar JSON such as 5 is rejected.
            if ((input.StartsWith("{", StringComparison.Ordinal) && input.EndsWith("}", StringComparison.Ordinal)) || //For object
                (input.StartsWith("[", StringComparison.Ordinal) && input.EndsWith("]", StringComparison.Ordinal))) //For array
            {
                try
                {
                    // Parsing checks the contents. For example "{bad}" passes the shape check, but
                    // the parse throws, the error is logged and false is returned.
                    JToken.Parse(input);
                    return true;
                }
                catch (JsonReaderException ex)
                {
                    // The error is logged and swallowed, so callers see only false.
                    _logger.Error(ex);
                    return false;
                }
                catch (Exception ex) //some other exception
                {
                    _logger.Error(ex);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
