namespace EoWCompanion.Core.Model.Settings
{
    // The settings values that cloud sync and export carry, by their names in IAppSettings.GetValueForCloudSyncKey.
    public static class CloudSyncKeys
    {
        // progress kept per mode and save slot: { mode: { slot: { key: done } } }
        public static readonly string[] ModeFilteredKeys = { nameof(IAppSettings.Progress), nameof(IAppSettings.EchoProgress), nameof(IAppSettings.AutomatonProgress), nameof(IAppSettings.SmoothieRecipeProgress) };

        /// <summary>
        /// This is the same array instance as ModeFilteredKeys, not a copy. Every key nested by
        /// mode is also nested by slot, and writing an element through either field changes both.
        /// </summary>
        public static readonly string[] SlotFilteredKeys = ModeFilteredKeys;

        // amiibo progress is one { key: done } for every mode and slot
        public static readonly string[] AllProgressKeys = { nameof(IAppSettings.Progress), nameof(IAppSettings.EchoProgress), nameof(IAppSettings.AutomatonProgress), nameof(IAppSettings.SmoothieRecipeProgress), nameof(IAppSettings.AmiiboProgress) };

        // user markers are a JSON array of map entries
        public static readonly string[] AllSyncKeys = { nameof(IAppSettings.UserMarkers), nameof(IAppSettings.Progress), nameof(IAppSettings.EchoProgress), nameof(IAppSettings.AutomatonProgress), nameof(IAppSettings.SmoothieRecipeProgress), nameof(IAppSettings.AmiiboProgress) };
    }
}
