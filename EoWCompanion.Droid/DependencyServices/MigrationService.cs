// Moves the data of the app's old version into the settings: the old version kept its settings and progress in a database in the files folder
// (tables settings, progress, map_settings: the Model/Migration rows). Unlocks are not taken from it: they are restored from the store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Migration;
using EoWCompanion.Core.Model.Settings;

using MvvmCross;

using Newtonsoft.Json;

using SQLite;

using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.MigrationService))]

namespace EoWCompanion.Droid.DependencyServices
{
    /// <summary>
    /// IsMigrationNecessary only checks that the old database file exists. Migrate and SkipMigrate
    /// each rename that file, so the check turns false on the next start.
    /// </summary>
    public class MigrationService : IMigrationService
    {
        private const string OldDatabase = "eowcompanion_settings.db";
        /// <summary>
        /// Preferences flag that Migrate writes and RestorePurchasesRequired reads and clears.
        /// </summary>
        private const string RestorePurchasesKey = "MigrationRestorePurchases";

        private static string OldDatabasePath => Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, OldDatabase);

        // Once after a migration whose old settings held an unlock: the purchases are then restored from the store.
        public Boolean RestorePurchasesRequired()
        {
            var required = Preferences.Get(RestorePurchasesKey, false);
            // Reset after a true read, so a second call returns false and purchases are restored
            // only once.
            if (required)
            {
                Preferences.Set(RestorePurchasesKey, false);
            }

            return required;
        }

        public Boolean IsMigrationNecessary()
        {
            return File.Exists(OldDatabasePath);
        }

        // Progress in the old format: a list of done flags written as XML.
        public Boolean DataNeedsMigration(String key, String data)
        {
            // True only for the Progress key with text whose first non-blank character is '<'. For
            // example, "  <ArrayOf..." gives true and "{...}" gives false.
            return key == nameof(IAppSettings.Progress) && data != null && data.TrimStart().StartsWith("<");
        }

        public SpecialMigration[] GetSpecialMigrations()
        {
            // An empty array rather than null, so callers can enumerate it without a check.
            return new SpecialMigration[0];
        }

        public Task Migrate()
        {
            // Runs on the thread pool. The old file is opened read-only, so it stays unchanged
            // until Retire renames it.
            return Task.Run(() =>
            {
                var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
                using (var connection = new SQLiteConnection(OldDatabasePath, SQLiteOpenFlags.ReadOnly))
                {
                    // Only the first settings row is used; a missing table yields an empty list,
                    // so old is null.
                    var old = Table<___AppSettings>(connection).FirstOrDefault();
                    if (old != null)
                    {
                        // Start counts add up (3 old starts plus 2 new ones gives 5), and the
                        // verified flag stays true if either side had it. The sync ID is only
                        // replaced when the old one is not empty.
                        settings.AppStartCounter += old.AppStartCounter;
                        settings.VerifiedUniqueID |= old.VerifiedUniqueID;
                        if (!string.IsNullOrEmpty(old.ProgressSyncID))
                        {
                            settings.CrossPlatformSyncID = old.ProgressSyncID;
                        }

                        // True if any unlock or remove-ads flag was set. A false result is written
                        // too and replaces an earlier value.
                        Preferences.Set(RestorePurchasesKey, old.RemoveAds || old.UnlockAllPages || old.UnlockRecipes || old.UnlockArmor || old.UnlockCompendium
                            || old.UnlockMonster || old.UnlockDragon || old.UnlockMaterial || old.UnlockWeaponDetails);
                    }

                    // Every progress row's XML is flattened into one list, in row order.
                    var done = Table<___Progress>(connection).SelectMany(p => ReadFlags(p.Data)).ToList();
                    if (done.Any())
                    {
                        // Merged into the current progress rather than replacing it, so other
                        // modes and slots keep their entries.
                        settings.SetProgress(nameof(IAppSettings.Progress), MergeProgress(settings, settings.Progress, done));
                    }
                }

                // Reached only after the using block closes the connection. An exception before
                // this leaves the file in place, so IsMigrationNecessary stays true.
                Retire(".migrated");
            });
        }

        public String MigrateForImport(String key, String data)
        {
            var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
            // Starts from an empty JSON object, so the result holds only the imported flags under
            // the active mode and slot.
            return MergeProgress(settings, "{}", ReadFlags(data));
        }

        public Task SkipMigrate()
        {
            // The old data is never read; the different suffix tells the two outcomes apart on
            // disk.
            Retire(".skipped");
            return Task.CompletedTask;
        }

        // The old database stays beside, renamed, so that the next start doesn't migrate again.
        private static void Retire(string suffix)
        {
            // Overwrite is true, so a file retired earlier under the same name is replaced instead
            // of making Move throw.
            File.Move(OldDatabasePath, OldDatabasePath + suffix, true);
        }

        private static List<T> Table<T>(SQLiteConnection connection) where T : new()
        {
            var table = connection.GetMapping<T>().TableName;
            // Checks sqlite_master first, so a table the old version never created gives an empty
            // list instead of a query error. ToList reads the rows while the connection is still
            // open.
            return connection.ExecuteScalar<int>("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = ?", table) > 0 ? connection.Table<T>().ToList() : new List<T>();
        }

        private static IEnumerable<___Data> ReadFlags(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (List<___Data>)new XmlSerializer(typeof(List<___Data>)).Deserialize(reader);
            }
        }

        // The done flags go to the active mode's active save slot: { mode: { slot: { entry: done } } }.
        private static string MergeProgress(IAppSettings settings, string progressJson, IEnumerable<___Data> flags)
        {
            // A JSON null deserializes to null and is replaced by an empty map. The same converter
            // is used for reading and writing.
            var progress = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<int, Dictionary<string, bool>>>>(progressJson, new BooleanJsonConverter())
                ?? new Dictionary<string, Dictionary<int, Dictionary<string, bool>>>();
            if (!progress.TryGetValue(settings.ActiveMode, out var slots))
            {
                progress[settings.ActiveMode] = slots = new Dictionary<int, Dictionary<string, bool>>();
            }

            if (!slots.TryGetValue(settings.ActiveSaveSlot, out var entries))
            {
                slots[settings.ActiveSaveSlot] = entries = new Dictionary<string, bool>();
            }

            foreach (var flag in flags)
            {
                // A later flag wins for the same identifier, and entries not named keep their
                // value. For example, {a:true,b:false} with b=true and c=false becomes
                // {a:true,b:true,c:false}.
                entries[flag.Identifier] = flag.IsDone;
            }

            return JsonConvert.SerializeObject(progress, new BooleanJsonConverter());
        }
    }
}
