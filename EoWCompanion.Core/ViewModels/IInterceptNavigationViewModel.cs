using MvvmCross.Navigation.EventArguments;

namespace EoWCompanion.Core.ViewModels
{
    // a view model that may hold the user back from leaving while it IsDirty
    public interface IInterceptNavigationViewModel
    {
        bool InterceptNewPageNavigation { get; }

        bool InterceptBackNavigation { get; }

        bool IsDirty { get; }

        /// <summary>
        /// Gets the pending navigation's arguments while the model intercepts new pages.
        /// </summary>
        void ShouldNavigateNewPage(IMvxNavigateEventArgs args);

        void ShouldNavigateBack();
    }
}
