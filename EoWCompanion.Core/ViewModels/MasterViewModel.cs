/*
 * Builds the side menu from repository contents, the active mode, settings and purchased unlocks,
 * and navigates when an entry is picked. The constructor stores the services and loads the names
 * of view models that start locked. It then builds the menu on a background task and subscribes to
 * app events that trigger a rebuild. BuildMenu gathers the entries off the UI thread and assigns
 * Menu on the main thread. Picking an entry runs OnSelectedChangedCommand, which clears the
 * selection, closes the flyout and navigates unless the target is already on screen.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using EoWCompanion.Resources;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
	public class MasterViewModel : MvxViewModel
	{
		/// <summary>
		/// Arrays are compared by reference, so every rebuild, which always produces a new array,
		/// raises the change notification.
		/// </summary>
		public MenuItem[] Menu
		{
			get => menu;
			set
			{
				if (object.Equals(menu, value))
					return;
				menu = value;
				RaisePropertyChanged(() => Menu);
			}
		}

		public MenuItem SelectedMenuItem
		{
			get => selectedMenuItem;
			set
			{
				if (object.Equals(selectedMenuItem, value))
					return;
				// SetProperty returns true only when the value changed; the command is started
				// without awaiting it, so the setter returns before navigation ends.
				if (SetProperty(ref selectedMenuItem, value))
				{
					this.OnSelectedChangedCommand.Execute(value);
				}
			}
		}

		/// <summary>
		/// Runs once per selection and once more with null when it resets the selection itself.
		/// </summary>
		public MvxAsyncCommand<MenuItem> OnSelectedChangedCommand { get; }

		IAppSettings _settings;
		IMvxNavigationService _navigationService;
		IVersionService _versionService;
		IMapDatabaseRepository _mapDatabaseRepository;
		ICollectableGroupsDatabaseRepository _collectableGroupsDatabaseRepository;
		IEnemyDatabaseRepository _enemyDatabaseRepository;
		IGuideDatabaseRepository _guideDatabaseRepository;
		ISpeedrunCategoryDatabaseRepository _speedrunCategoryDatabaseRepository;
		ISpeedrunStepDatabaseRepository _speedrunStepDatabaseRepository;
		ITipsAndTricksDatabaseRepository _tipsAndTricksDatabaseRepository;
		IPushDataFileRepository _pushDataFileRepository;
		/// <summary>
		/// Names of view model types that stay locked unless a matching purchase is recorded;
		/// GetMenuItem reads it.
		/// </summary>
		HashSet<string> _defaultLockedViewModels;
		/// <summary>
		/// Kept for the lifetime of this view model; the subscription is strong, so the messenger
		/// holds the handler rather than a weak reference.
		/// </summary>
		MvxSubscriptionToken _appEventToken;

		public MasterViewModel(
			IMvxMessenger messenger,
			IAppSettings settings,
			IMvxNavigationService navigationService,
			IVersionService versionService,
			IMapDatabaseRepository mapDatabaseRepository,
			ICollectableGroupsDatabaseRepository collectableGroupsDatabaseRepository,
			IEnemyDatabaseRepository enemyDatabaseRepository,
			IGuideDatabaseRepository guideDatabaseRepository,
			ISpeedrunCategoryDatabaseRepository speedrunCategoryDatabaseRepository,
			ISpeedrunStepDatabaseRepository speedrunStepDatabaseRepository,
			ITipsAndTricksDatabaseRepository tipsAndTricksDatabaseRepository,
			IPushDataFileRepository pushDataFileRepository
		)
		{
			_settings = settings;
			_navigationService = navigationService;
			_versionService = versionService;
			_mapDatabaseRepository = mapDatabaseRepository;
			_collectableGroupsDatabaseRepository = collectableGroupsDatabaseRepository;
			_enemyDatabaseRepository = enemyDatabaseRepository;
			_guideDatabaseRepository = guideDatabaseRepository;
			_speedrunCategoryDatabaseRepository = speedrunCategoryDatabaseRepository;
			_speedrunStepDatabaseRepository = speedrunStepDatabaseRepository;
			_tipsAndTricksDatabaseRepository = tipsAndTricksDatabaseRepository;
			_pushDataFileRepository = pushDataFileRepository;
			// Must be loaded before BuildMenu, because every GetMenuItem call checks this set.
			_defaultLockedViewModels = Metadata.GetDefaultLockedViewModels();

			// Returns at once; Menu is filled in later from the main thread.
			BuildMenu();
			this.OnSelectedChangedCommand = new MvxAsyncCommand<MenuItem>(async item =>
			{
				// Stops the second run caused by the reset just below.
				if (item == null) return;
				// Resetting re-enters the setter with null, which runs this command again and hits
				// the null guard; it lets the same entry be tapped twice in a row.
				SelectedMenuItem = null;
				var page = Xamarin.Forms.Application.Current.MainPage;
				// Closes the flyout whether the main page is a FlyoutPage itself or a
				// NavigationPage whose current page is one.
				if (page is FlyoutPage) (page as FlyoutPage).IsPresented = false;
				else if (page is NavigationPage && (page as NavigationPage).CurrentPage is FlyoutPage)
					((page as NavigationPage).CurrentPage as FlyoutPage).IsPresented = false;

				IMvxViewModel currentViewModel = FormsApp.GetCurrentActiveViewModel();

				// Every map entry shares MapViewModel, so the map key decides: showing map "A", an
				// entry with AdditionalData "A" does nothing, while "B" navigates.
				if (item.ViewModelType == typeof(Core.ViewModels.MapViewModel) && currentViewModel is Core.ViewModels.MapViewModel viewModel)
				{
					// prevent navigating to the same map page again
					if (viewModel.SelectedMap != item.AdditionalData)
						await item.NavigationFunction(item);
				}
				else
				{
					// Other entries navigate only when a different view model type is on screen.
					if (currentViewModel.GetType() != item.ViewModelType)
						await item.NavigationFunction(item);
				}
			});

			_appEventToken = messenger.Subscribe<AppEvent>((e) =>
			{
				// Each of these events can change which entries exist, so the whole menu is
				// rebuilt.
				if (e.Event == AppEvent.OccuredEvent.MigrationCompleted
					|| e.Event == AppEvent.OccuredEvent.PushDataChanged
					|| e.Event == AppEvent.OccuredEvent.DownloadedMapsChanged)
				{
					this.BuildMenu();
				}
			}, MvxReference.Strong);
		}

		private void BuildMenu()
		{
			// Repository queries run on a thread-pool thread so the UI is not blocked.
			Task.Run(new Action(() =>
			{
				var menu = new List<MenuItem>();
				var maps = _mapDatabaseRepository.GetAll().ToArray();
				// Only overworld maps that list the active mode, ordered by level; each becomes
				// its own entry.
				var overworldMaps = maps.Where(m => m.Type == _mapDatabaseRepository.OverworldTypeKey && m.Mode.Contains(_settings.ActiveMode))
					.OrderBy(m => m.Level)
					.ToArray();
				foreach (Map currentMap in overworldMaps)
				{
					// The map name is appended only when there are several: with two maps the
					// titles become "<MapPage_Title> (<MapName_key>)", and with one map it is the
					// plain title.
					string currentMapTitle = overworldMaps.Length > 1
						? AppResources.MapPage_Title + " (" + AppResources.ResourceManager.GetString("MapName_" + currentMap.Key) + ")"
						: AppResources.MapPage_Title;
					MenuItem item = GetMenuItem<MapViewModel>(
						"Map.png",
						currentMapTitle,
						navigationFunction: i => _navigationService.Navigate<MapViewModel, string>(currentMap.Key)
					);
					// Read by the same-map check in OnSelectedChangedCommand.
					item.AdditionalData = currentMap.Key;
					menu.Add(item);
				}

				// Download designated maps
				if (maps.Any(m => !_settings.MapSettings.AvailableMaps.Contains(m.File)))
					menu.Add(GetMenuItem<MapDownloadViewModel>("Download.png", AppResources.MapDownloadPage_Title));

				// Content sections appear only when their repository has entries.
				if (_collectableGroupsDatabaseRepository.GetEntryCount() > 0)
					menu.Add(GetMenuItem<CollectableRootViewModel>("Checklist.png", AppResources.CollectableRootPage_Title));

				if (_enemyDatabaseRepository.GetEntryCount() > 0)
					menu.Add(GetMenuItem<EnemyRootViewModel>("Enemies.png", AppResources.EnemyRootPage_Title));

				menu.Add(GetMenuItem<EchoesViewModel>("Tab_echo.png", AppResources.EchoesPage_Title));
				menu.Add(GetMenuItem<AutomatonsViewModel>("Automatons.png", AppResources.AutomatonsPage_Title));
				menu.Add(GetMenuItem<ItemsViewModel>("Items.png", AppResources.ItemsPage_Title));
				menu.Add(GetMenuItem<SmoothieRecipesViewModel>("SmoothieRecipes.png", AppResources.SmoothieRecipesPage_Title));

				if (_guideDatabaseRepository.Count() > 0)
					menu.Add(GetMenuItem<GuideSelectionViewModel>("Guide.png", AppResources.GuideSelectionPage_Title));

				var speedrunCats = _speedrunCategoryDatabaseRepository.GetAll().ToList();
				if (speedrunCats.Count > 0)
				{
					// The leaderboard shows whenever categories exist; the step-by-step entry also
					// needs at least one step across those categories.
					if (_speedrunStepDatabaseRepository.StepCountForCategories(speedrunCats.Select(c => c.Key).ToArray()) > 0)
						menu.Add(GetMenuItem<SpeedrunViewModel>("Speedrun.png", AppResources.SpeedrunPage_Title));
					menu.Add(GetMenuItem<SpeedrunLeaderboardRootViewModel>("SpeedrunLeaderboard.png", AppResources.SpeedrunLeaderboardRootPage_Title));
				}

				menu.Add(GetMenuItem<AmiibosViewModel>("Amiibos.png", AppResources.ResourceManager.GetString("AmiibosPage_Title")));

				if (_tipsAndTricksDatabaseRepository.GetEntryCount() > 0)
					menu.Add(GetMenuItem<TipsAndTricksViewModel>("TipsAndTricks.png", AppResources.TipsAndTricksPage_Title));

				menu.Add(GetMenuItem<StatisticViewModel>("Statistics.png", AppResources.StatisticPage_Title));

				if (_pushDataFileRepository.Count() > 0)
					menu.Add(GetMenuItem<PushMessageHistoryViewModel>("Push.png", AppResources.PushMessageHistoryPage_Title));

				menu.Add(GetMenuItem<SettingsViewModel>("Settings.png", AppResources.SettingsPage_Title));

				// Purchase and sponsor entries depend on the version service allowing in-app
				// purchases.
				if (_versionService.CanUseInAppPurchases())
				{
					menu.Add(GetMenuItem<InAppPurchasingRootViewModel>("InAppPurchasing.png", AppResources.InAppPurchasingPage_Title));
					menu.Add(GetMenuItem<SponsorRootViewModel>("Sponsor.png", AppResources.SponsorRootPage_Title));
				}

				menu.Add(GetMenuItem<OnlineResourcesViewModel>("OnlineResources.png", AppResources.ResourceManager.GetString("OnlineResourcesPage_Title")));
				menu.Add(GetMenuItem<HelpViewModel>("Help.png", AppResources.HelpPage_Title));
				// The app version is shown as this entry's description.
				menu.Add(GetMenuItem<InformationViewModel>("Info.png", AppResources.InformationPage_Title, _versionService.GetAppVersion()));

				// Menu is bound by the view, so it is assigned on the main thread; the local list
				// is not touched after this.
				MainThread.BeginInvokeOnMainThread(() => { Menu = menu.ToArray(); });
			}));
		}

		/// <summary>
		/// Creates one entry. Without a navigationFunction it navigates to ViewModelType. A locked
		/// entry keeps its icon and title, gets a lock prefix on its description and opens the
		/// purchase page instead. Any custom navigationFunction, such as a map's, is dropped in
		/// that case.
		/// </summary>
		private MenuItem GetMenuItem<TViewModel>(string icon, string title, string description = null, Func<MenuItem, Task> navigationFunction = null)
		{
			if (navigationFunction == null)
			{
				navigationFunction = async (item) =>
				{
					await _navigationService.Navigate(item.ViewModelType);
				};
			}

			string viewModelName = typeof(TViewModel).Name;
			// Unlocked when the type name is not in the default-locked set, or when
			// PurchasedUnlocks holds "viewModel:" plus the name, e.g. "viewModel:MapViewModel".
			bool unlocked = (!_defaultLockedViewModels.Contains(viewModelName) || _settings.PurchasedUnlocks.Any(u => u == "viewModel:" + viewModelName));

			if (unlocked)
			{
				return new MenuItem()
				{
					Icon = icon,
					Title = title,
					Description = description,
					ViewModelType = typeof(TViewModel),
					NavigationFunction = navigationFunction
				};
			}
			else
			{
				return new MenuItem()
				{
					Icon = icon,
					Title = title,
					Description = String.IsNullOrEmpty(description)
						? "🔒 " + AppResources.MasterViewModel_Locked
						: "🔒 " + AppResources.MasterViewModel_Locked + ": " + description,
					ViewModelType = typeof(TViewModel),
					NavigationFunction = item => _navigationService.Navigate<InAppPurchasingRootViewModel>()
				};
			}
		}

		private MenuItem[] menu;
		private MenuItem selectedMenuItem;
	}

	/// <summary>
	/// Plain data for one menu row; AdditionalData holds the map key for map entries and stays null
	/// for the others.
	/// </summary>
	public class MenuItem
	{
		public string Icon { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public Type ViewModelType { get; set; }
		public Func<MenuItem, Task> NavigationFunction { get; set; }
		public string AdditionalData { get; set; }
	}
}
