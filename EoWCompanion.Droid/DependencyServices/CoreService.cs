/*
 * Android side of the shared core service. It answers platform questions from the cross-platform
 * code, such as a per-device identifier, which features are available and whether an app is
 * installed. It also performs platform actions: switching the launcher icon, keeping the screen
 * on, opening store or settings pages and loading an interstitial ad. Bundled JSON and HTML assets
 * are read and deserialized on every call, and storage paths share the personal folder that holds
 * the identifier file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Android.Content;
using Android.Net;
using Android.Provider;

using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;

using Firebase;
using Firebase.Messaging;

using MarcTron.Plugin;

using Newtonsoft.Json;

using NLog;

using Plugin.CurrentActivity;
using Plugin.InAppBilling;

using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;

using Xamarin.Essentials;

using CRG = EoWCompanion.Resources;

namespace EoWCompanion.Droid.DependencyServices
{
    public partial class CoreService : ICoreService
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Does nothing until the data privacy settings have been shown, so a later call is needed
        /// once the user has made a choice. The channel is created only when push messages are
        /// allowed.
        /// </summary>
        public void RegisterPrivacyServices()
        {
            var settings = MvvmCross.Mvx.IoCProvider.Resolve<IAppSettings>();

            if (!settings.DataPrivacySettingsShown)
            {
                return;
            }

            // Notification channels exist only from API level 26 on, so older systems skip channel
            // creation.
            if (settings.AllowPushMessages && (int)Android.OS.Build.VERSION.SdkInt >= 26)
            {
                // Repeating this with the same channel id only updates the existing channel. A
                // different id would create a second channel next to the old one.
                var channel = new Android.App.NotificationChannel("notification_channel", "FCM Notifications",
                    Android.App.NotificationImportance.Default)
                {
                    Description = "Firebase Cloud Messages appear in this channel"
                };

                (CrossCurrentActivity.Current.Activity.GetSystemService(Android.App.Activity.NotificationService) as Android.App.NotificationManager)?.CreateNotificationChannel(channel);
            }
        }

        /// <summary>
        /// A random UUID is written once to a file in the personal folder. Each call keeps that
        /// UUID's upper 64 bits and replaces the lower 64 bits with a hash of the Android ID, so
        /// the result stays stable while both the file and the Android ID stay the same. Any
        /// failure is logged and a fresh random UUID is returned instead, and that value differs on
        /// every call.
        /// </summary>
        public string GetIdentifier()
        {
            try
            {
                var storeFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (!Directory.Exists(storeFolder))
                {
                    Directory.CreateDirectory(storeFolder);
                }

                var identifierFile = System.IO.Path.Combine(storeFolder, CRG.Metadata.Identifier);

                if (!File.Exists(identifierFile))
                {
                    using (var w = new StreamWriter(identifierFile))
                    {
                        var uuid = Java.Util.UUID.RandomUUID();
                        w.Write($"{uuid}");
                    }
                }

                using (var r = new StreamReader(identifierFile))
                {
                    var deviceId = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ApplicationContext?.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                    var mfile = r.ReadToEnd();

                    // A null Android ID or file content ends in the catch block, which returns the
                    // random fallback.
                    if (deviceId == null || mfile == null)
                    {
                        throw new ApplicationException("Missing relevant data.");
                    }

                    // FromString throws on text that is not a UUID, which also ends in the random
                    // fallback.
                    var uuid = Java.Util.UUID.FromString(mfile);

                    if (uuid == null)
                    {
                        throw new ApplicationException("Missing UUID.");
                    }

                    // The Android ID is hashed as hash * 31 + char in unchecked int arithmetic.
                    // For "ab" this gives 0*31+97=97, then 97*31+98=3105. The int result can wrap
                    // or be negative; it is widened to a long and becomes the lower 64 bits.
                    return new Java.Util.UUID(uuid.MostSignificantBits, deviceId.Aggregate(0, (hash, c) => hash * 31 + c)).ToString();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return Java.Util.UUID.RandomUUID().ToString();
            }
        }

        /// <summary>
        /// Enables the activity alias named after the chosen icon and disables the aliases of all
        /// other known icons. Names are cleaned by dropping "Icon_" and underscores, so
        /// "Icon_Dark_Blue" becomes the alias suffix "DarkBlue". A null or empty icon selects the
        /// default icon.
        /// </summary>
        public void SetAppIcon(string icon)
        {
            var activity = CrossCurrentActivity.Current.Activity;

            if (activity?.PackageManager != null)
            {
                List<string> iconNames = new List<string>();
                iconNames.Add("Icon_Default");
                iconNames.AddRange(CRG.Metadata.AlternativeAppIconsFree);
                iconNames.AddRange(CRG.Metadata.AlternativeAppIconsWithUnlockRequirement.Select(p => p.Key));
                iconNames.AddRange(CRG.Metadata.AlternativeAppIconsWithSpecificUnlockRequirement.Select(p => p.Key));

                if (string.IsNullOrEmpty(icon))
                {
                    icon = "Icon_Default";
                }

                // The chosen icon is removed by its raw name, before cleaning, so it is not
                // disabled again in the loop below.
                iconNames.RemoveAll(i => i == icon);
                icon = icon.Replace("Icon_", string.Empty).Replace("_", string.Empty);

                try
                {
                    var componentName = new Android.Content.ComponentName(activity, $"com.ZalvaVex.EoWCompanion.SplashScreen.{icon}");
                    // The chosen alias is enabled before any other alias is disabled, so a
                    // launcher entry stays enabled between the calls.
                    activity.PackageManager.SetComponentEnabledSetting(componentName,
                        Android.Content.PM.ComponentEnabledState.Enabled, Android.Content.PM.ComponentEnableOption.DontKillApp);

                    _logger.Info($"Set app icon to: {icon}");

                    var iconNamesCleaned = iconNames.Select(i => i.Replace("Icon_", string.Empty).Replace("_", string.Empty)).ToList();
                    foreach (var i in iconNamesCleaned)
                    {
                        try
                        {
                            var cn = new Android.Content.ComponentName(activity, $"com.ZalvaVex.EoWCompanion.SplashScreen.{i}");
                            // Every disable call except the last passes DontKillApp. The last
                            // passes no option, so the system may stop the app once all changes
                            // are applied. Each call has its own try, so one failing name does not
                            // block the others.
                            activity.PackageManager.SetComponentEnabledSetting(cn,
                                Android.Content.PM.ComponentEnabledState.Disabled,
                                i == iconNamesCleaned.LastOrDefault()
                                    ? default(Android.Content.PM.ComponentEnableOption)
                                    : Android.Content.PM.ComponentEnableOption.DontKillApp);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Sets or clears KeepScreenOn on the current activity's window. If there is no window,
        /// nothing changes.
        /// </summary>
        public void DisableSleepmode(bool disabled)
        {
            var currentWindow = CrossCurrentActivity.Current.Activity.Window;
            if (disabled)
            {
                if (currentWindow != null)
                {
                    currentWindow.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);
                }
            }
            else
            {
                if (currentWindow != null)
                {
                    currentWindow.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
                }
            }
        }

        /// <summary>
        /// TryOpenAsync is not awaited, so whether the page opened is ignored.
        /// </summary>
        public void LaunchDeveloperSiteUrl()
        {
            Launcher.TryOpenAsync(new System.Uri($"https://play.google.com/store/apps/developer?id=Example+Developer"));
        }

        public void LaunchManageAppSubscriptions()
        {
            Launcher.TryOpenAsync(new System.Uri("https://play.google.com/store/account/subscriptions"));
        }

        /// <summary>
        /// The package:&lt;name&gt; URI opens this app's system details page. NewTask is required
        /// because the activity is started from the application context, not from an activity.
        /// </summary>
        public void OpenAppSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
            intent.AddFlags(ActivityFlags.NewTask);
            var uri = global::Android.Net.Uri.FromParts("package", Android.App.Application.Context.PackageName, null);
            intent.SetData(uri);
            Android.App.Application.Context.StartActivity(intent);
        }

        public IEnumerable<UsedLibrary> GetUsedLibraries()
        {
            using (var reader = new StreamReader(Android.App.Application.Context.Assets?.Open("libraries.json")))
            {
                return JsonConvert.DeserializeObject<UsedLibrary[]>(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Key "x" reads the asset "x.cache" and deserializes its JSON to TData. Nothing here
        /// catches errors, so a missing asset throws to the caller.
        /// </summary>
        public TData GetCachedData<TData>(string key)
        {
            using (var reader = new StreamReader(Android.App.Application.Context.Assets?.Open($"{key}.cache")))
            {
                return JsonConvert.DeserializeObject<TData>(reader.ReadToEnd());
            }
        }

        public async Task<TData> GetCachedDataAsync<TData>(string key)
        {
            using (var reader = new StreamReader(Android.App.Application.Context.Assets?.Open($"{key}.cache")))
            {
                return JsonConvert.DeserializeObject<TData>(await reader.ReadToEndAsync());
            }
        }

        public string GetGuideTemplate()
        {
            using (var reader = new StreamReader(Android.App.Application.Context.Assets?.Open("GuideTemplate.htm")))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// IAP is offered only when the installer is not the one excluded store package and the
        /// system is at API level 25 or above. A null activity or package manager makes the
        /// installer name null, which counts as available. ChangeAppIcon is always available and
        /// any other feature never is.
        /// </summary>
        public bool IsFeatureAvailable(Feature feature)
        {
            switch (feature)
            {
                case Feature.IAP:
                    var isAvailableAtStore = CrossCurrentActivity.Current.Activity?.PackageManager?.GetInstallerPackageName(Android.App.Application.Context.PackageName ?? string.Empty) != "com.amazon.venezia";
                    var isAvailableOnOldAndroidVersion = (int)Android.OS.Build.VERSION.SdkInt < 25;
                    return isAvailableAtStore && !isAvailableOnOldAndroidVersion;
                case Feature.ChangeAppIcon:
                    return true;
                default:
                    return false;
            }
        }

        public bool IsBetaBuild()
        {
            return false;
        }

        /// <summary>
        /// GetApplicationInfo throws NameNotFoundException for a bundle id that is not installed,
        /// and that exception becomes false.
        /// </summary>
        public bool AppIsAvailable(string bundleId, string url)
        {
            try
            { 
                Android.App.Application.Context.PackageManager?.GetApplicationInfo(bundleId, 0);
                return true;
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        public void UpdateDeviceSearchIndex()
        {
        }

        public string GetStorageFilePath(string file)
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), file);
        }

        /// <summary>
        /// Loads & shows an interstitial ad after a 5 secs delay.
        /// </summary>
        public async Task ShowInterstitialAd()
        {
            // Only the event subscription and the load request run on the main thread. Each call
            // adds OnInterstitialLoaded to the plugin's event again.
            await Task.Delay(5000);
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                CrossMTAdmob.Current.OnInterstitialLoaded += OnInterstitialLoaded;
                CrossMTAdmob.Current.LoadInterstitial(CRG.Metadata.GetAdMobSecret("Android", CRG.Metadata.AdMobType.Interstitial));
            });
        }

        /// <summary>
        /// Sponsor info is not stored on this platform: reads return an empty dictionary and writes
        /// are ignored.
        /// </summary>
        public Dictionary<string, string> GetSponsorInfo()
        {
            return new Dictionary<string, string>();
        }

        public void SetSponsorInfo(Dictionary<string, string> data)
        {
        }
    }
}
