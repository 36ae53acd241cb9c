using MvvmCross.Commands;

namespace EoWCompanion.Core.ViewModels
{
    // a tab that the root page's title view searches
    public interface ISimpleTitleTabViewModel
    {
        string Filter { get; set; }

        /// <summary>
        /// Runs the search for the current Filter.
        /// </summary>
        MvxCommand SearchCommand { get; }
    }
}
