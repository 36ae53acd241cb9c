namespace EoWCompanion.Resources
{
    /// <summary>
    /// The app themes (stored by name in the settings; <c>Theme_{name}_Name</c> is the display name).
    /// </summary>
    public enum Theme
    {
        /// <summary>
        /// Stored by name: a renamed member no longer matches saved settings.
        /// </summary>
        System,
        Default,
        Dark,
        Light,
        UWPInspired
    }
}
