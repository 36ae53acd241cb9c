namespace EoWCompanion.Core.Model.Data
{
    // stored as its ordinal in collectable_groups_display.display
    public enum GroupDisplay
    {
        /// <summary>
        /// Stored by position, so add new values only after Grouped.
        /// </summary>
        List,
        Grouped
    }
}
