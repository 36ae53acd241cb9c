namespace EoWCompanion.Core.Model.Data
{
    // the map entry type of a user marker is "usermarker_" + its name in lower case
    public enum UserMarkerType
    {
        /// <summary>
        /// None is 0, so it is the default for an unset marker type.
        /// </summary>
        None,
        Red,
        Blue,
        Green,
        Yellow,
        Purple,
        Aqua
    }
}
