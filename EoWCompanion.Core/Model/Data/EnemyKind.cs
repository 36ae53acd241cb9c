namespace EoWCompanion.Core.Model.Data
{
    // stored as its ordinal in enemies.kind
    public enum EnemyKind
    {
        /// <summary>
        /// Stored by position, so new kinds go only at the end.
        /// </summary>
        Normal,
        Boss
    }
}
