/*
 * Moves app data in and out as text: GetData writes every cloud-sync value, the app version and a
 * JSON block of general settings as lines of "key::base64(UTF-8)", and SetData reads that same
 * format back into IAppSettings. Imported sync values pass through the migration service first.
 * After an import, progress repository caches are reset. Closing raises all property changes on
 * the SettingsViewModel handed in through Prepare, so that screen shows any imported values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Settings;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using EoWCompanion.Resources;

namespace EoWCompanion.Core.ViewModels
{
    /// <summary>
    /// Base for screens that import or export data, opened with the SettingsViewModel that must
    /// refresh when this screen closes.
    /// </summary>
    public abstract class DataHandlingBaseViewModel : MvxViewModel<SettingsViewModel>
    {
        private readonly IVersionService _versionService;
        private readonly IMigrationService _migrationService;
        /// <summary>
        /// Set by Prepare; it stays null if Prepare never ran, which the null-conditional call in
        /// CloseCommand allows for.
        /// </summary>
        private SettingsViewModel _settingsViewModel;

        protected readonly IAppSettings AppSettings;

        public MvxCommand CloseCommand { get; }

        protected DataHandlingBaseViewModel(IAppSettings appSettings, IVersionService versionService, IMigrationService migrationService, IMvxNavigationService navigationService)
        {
            _versionService = versionService;
            _migrationService = migrationService;

            AppSettings = appSettings;

            CloseCommand = new MvxCommand(() =>
            {
                // Runs before the close so the settings screen re-reads values that SetData may
                // have replaced.
                _settingsViewModel?.RaiseAllPropertiesChanged();
                                
                navigationService.Close(this);
            });
        }

        public override void Prepare(SettingsViewModel parameter)
        {
            _settingsViewModel = parameter;
        }

        /// <summary>
        /// Expects the format from GetData; each line needs a non-empty value after "::", or
        /// parts[1] throws, and the value must be valid Base64.
        /// </summary>
        protected void SetData(string data)
        {
            var utf8Encoder = new System.Text.UTF8Encoding();
            // Blank lines, including a trailing newline, are dropped by RemoveEmptyEntries.
            var lines = data.Split(new []{ '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                // The limit of 2 keeps any later "::" inside the value part.
                var parts = line.Split(new[] { "::" }, 2, StringSplitOptions.RemoveEmptyEntries);
                var decodedValue = Convert.FromBase64String(parts[1]);
                var value = utf8Encoder.GetString(decodedValue, 0, decodedValue.Length);
                var key = parts[0];

                if (key == "$APP_SETTINGS$")
                {
                    // A listed setting is changed only if its name is a key in the JSON; a JSON
                    // null string keeps the current value through the ?? fallback.
                    var values = JObject.Parse(value);

                    if (values.ContainsKey(nameof(AppSettings.SelectedLanguage)))
                    {
                        AppSettings.SelectedLanguage = values["SelectedLanguage"]?.Value<string>() ?? AppSettings.SelectedLanguage;
                    }
                    if (values.ContainsKey(nameof(AppSettings.KeepScreenActive)))
                    {
                        AppSettings.KeepScreenActive = values["KeepScreenActive"]?.Value<bool>() ?? AppSettings.KeepScreenActive;
                    }
                    if (values.ContainsKey(nameof(AppSettings.ActiveMode)))
                    {
                        AppSettings.ActiveMode = values["ActiveMode"]?.Value<string>() ?? AppSettings.ActiveMode;
                    }
                    if (values.ContainsKey(nameof(AppSettings.ListAsSponsor)))
                    {
                        AppSettings.ListAsSponsor = values["ListAsSponsor"]?.Value<bool>() ?? AppSettings.ListAsSponsor;
                    }
                    if (values.ContainsKey(nameof(AppSettings.SponsorName)))
                    {
                        AppSettings.SponsorName = values["SponsorName"]?.Value<string>() ?? AppSettings.SponsorName;
                    }
                    if (values.ContainsKey(nameof(AppSettings.SponsorMail)))
                    {
                        AppSettings.SponsorMail = values["SponsorMail"]?.Value<string>() ?? AppSettings.SponsorMail;
                    }
                }
                else
                {
                    // Every other key, "$APP_VERSION$" included, is written as a sync value,
                    // migrated first when the migration service says it needs it.
                    AppSettings.SetValueForCloudSyncKey(key, !_migrationService.DataNeedsMigration(key, value) ? value : _migrationService.MigrateForImport(key, value));
                }
            }
            
            // Runs once, after all lines are applied, so cached progress is read again from the
            // new values.
            DataHelper.ResetProgressRepositoryCaches();
        }

        /// <summary>
        /// Dictionary.Add throws if a key appears twice, so no sync key may equal "$APP_VERSION$"
        /// or "$APP_SETTINGS$".
        /// </summary>
        protected string GetData()
        {
            var values =
                new Dictionary<string, string>();
            foreach (var key in CloudSyncKeys.AllSyncKeys)
            {
                values.Add(key, AppSettings.GetValueForCloudSyncKey(key));
            }

            values.Add("$APP_VERSION$", _versionService.GetAppVersion());

            values.Add("$APP_SETTINGS$", new JObject
                {
                    {  nameof(AppSettings.SelectedLanguage), AppSettings.SelectedLanguage },
                    { nameof(AppSettings.KeepScreenActive), AppSettings.KeepScreenActive },
                    { nameof(AppSettings.ActiveMode), AppSettings.ActiveMode },
                    { nameof(AppSettings.ListAsSponsor), AppSettings.ListAsSponsor },
                    { nameof(AppSettings.SponsorName), AppSettings.SponsorName },
                    { nameof(AppSettings.SponsorMail), AppSettings.SponsorMail }
                }.ToString());

            var utf8Encoder = new System.Text.UTF8Encoding();
            // Null or empty values are written as "{}"; for example, key "A" with value "" becomes
            // "A::e30=".
            return string.Join("\n", values.Select(p => p.Key + "::" + Convert.ToBase64String(utf8Encoder.GetBytes(!string.IsNullOrEmpty(p.Value) ? p.Value : "{}"))));
        }
    }
}
