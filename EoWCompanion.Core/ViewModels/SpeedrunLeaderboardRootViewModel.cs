/*
 * On initialization, loads the speedrun categories and navigates to a SpeedrunLeaderboardViewModel
 * for each of the first five in turn, passing the category as the navigation parameter.
 */
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.Repositories;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class SpeedrunLeaderboardRootViewModel : MvxViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly ISpeedrunCategoryDatabaseRepository _databaseRepository;

        public SpeedrunLeaderboardRootViewModel(IMvxNavigationService navigationService,
            ISpeedrunCategoryDatabaseRepository databaseRepository)
        {
            _navigationService = navigationService;
            _databaseRepository = databaseRepository;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Take(5) caps how many leaderboard views are opened, even when the repository holds
            // more categories.
            var entries = (await _databaseRepository.GetAllAsync().ConfigureAwait(false)).Take(5);

            foreach (var category in entries)
            {
                // Waits 100 ms before each navigation, and each navigation is awaited, so the
                // views open one after another.
                await Task.Delay(100);
                await _navigationService.Navigate<SpeedrunLeaderboardViewModel, Model.Data.SpeedrunCategory>(category);
            }
        }
    }
}
