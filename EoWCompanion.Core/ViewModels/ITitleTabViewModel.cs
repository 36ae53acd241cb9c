namespace EoWCompanion.Core.ViewModels
{
    // a tab whose title the root page shows
    public interface ITitleTabViewModel
    {
        /// <summary>
        /// The title the root page shows for this tab.
        /// </summary>
        string ParentTitle { get; }
    }
}
