using EoWCompanion.Core.Resources;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

namespace EoWCompanion.Core.Pages
{
    // the speedrun leaderboards: its view model adds a tab (SpeedrunLeaderboardPage) per speedrun category
    [MvxTabbedPagePresentation(TabbedPosition.Root, WrapInNavigationPage = true)]
    public class SpeedrunLeaderboardRootPage : MvxTabbedPage<SpeedrunLeaderboardRootViewModel>
    {
        public SpeedrunLeaderboardRootPage()
        {
            // No XAML here, so the title is set in code.
            Title = AppResources.SpeedrunLeaderboardRootPage_Title;
        }
    }
}
