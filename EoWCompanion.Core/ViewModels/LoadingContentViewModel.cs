/*
 * Waits until the Forms application reports it has loaded, then reads every map-related table
 * through the six repositories, one after another. Unless StopLoading was set in the meantime, it
 * then hands control to AppStart to show the app content. Afterwards it may start a purchase
 * restore and open the thank-you page. On the first launch of this app version with internet
 * access, it compares downloaded map files against the outdated-map hashes. When any file matches,
 * a yes/no dialog offers to delete those map databases, remove them from AvailableMaps, announce
 * the change and open the map download page.
 */
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using NLog;
using Acr.UserDialogs;

using Xamarin.Essentials;
using System.Runtime.CompilerServices;

namespace EoWCompanion.Core.ViewModels
{
	using MvvmCross.Commands;
	using Xamarin.Forms;

	public class LoadingContentViewModel : MvxViewModel
	{
		private readonly IMvxAppStart _appStart;
		private readonly IAppSettings _settings;
		private readonly IMigrationService _migrationService;
		private readonly IMvxNavigationService _navigationService;
		private readonly IMapDatabaseRepository _mapDatabaseRepository;
		private readonly IMapEntryDatabaseRepository _mapEntryDatabaseRepository;
		private readonly IMapLineDatabaseRepository _mapLineDatabaseRepository;
		private readonly IMapLabelDatabaseRepository _mapLabelDatabaseRepository;
		private readonly IMapFilterGroupingDatabaseRepository _mapFilterGroupingDatabaseRepository;
		private readonly IRegionFilterDatabaseRepository _regionFilterDatabaseRepository;

		private bool _stopLoading;

		/// <summary>
		/// This flag is checked once, after the repository reads finish. Setting it to true before
		/// then stops navigation to the app content and skips every later step. A change
		/// notification is raised only when the value actually changes.
		/// </summary>
		public bool StopLoading
		{
			get => _stopLoading;
			set
			{
				if (_stopLoading != value)
				{
					_stopLoading = value;
					RaisePropertyChanged(() => StopLoading);
				}
			}
		}

		private readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

		public LoadingContentViewModel(IMvxAppStart appStart, IAppSettings settings, IMigrationService migrationService, IMvxNavigationService navigationService, IMapDatabaseRepository mapDatabaseRepository, IMapEntryDatabaseRepository mapEntryDatabaseRepository, IMapLineDatabaseRepository mapLineDatabaseRepository, IMapLabelDatabaseRepository mapLabelDatabaseRepository, IMapFilterGroupingDatabaseRepository mapFilterGroupingDatabaseRepository, IRegionFilterDatabaseRepository regionFilterDatabaseRepository)
		{
			_appStart = appStart;
			_settings = settings;
			_migrationService = migrationService;
			_navigationService = navigationService;
			_mapDatabaseRepository = mapDatabaseRepository;
			_mapEntryDatabaseRepository = mapEntryDatabaseRepository;
			_mapLineDatabaseRepository = mapLineDatabaseRepository;
			_mapLabelDatabaseRepository = mapLabelDatabaseRepository;
			_mapFilterGroupingDatabaseRepository = mapFilterGroupingDatabaseRepository;
			_regionFilterDatabaseRepository = regionFilterDatabaseRepository;
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();

			// The loading sequence runs on a thread-pool thread, so ViewAppeared returns at once.
			// Exceptions are caught and logged inside Loading.
			Task.Run(Loading);
		}

		private async Task Loading()
		{
			// Polls every 200 ms, at least once, until the Forms app flags itself as loaded.
			do
				await Task.Delay(200);
			while (!FormsApp.ApplicationLoaded);

			try
			{
				// Each read is awaited before the next starts, so the tables are queried one at a
				// time. The returned lists are not kept here.
				await _mapDatabaseRepository.GetAllAsync();
				await _mapEntryDatabaseRepository.GetAllAsync();
				await _mapLineDatabaseRepository.GetAllAsync();
				await _mapLabelDatabaseRepository.GetAllAsync();
				await _mapFilterGroupingDatabaseRepository.GetAllAsync();
				await _regionFilterDatabaseRepository.GetAllAsync();
				if (StopLoading)
					return;

				// The cast requires the registered IMvxAppStart to be AppStart. Any other
				// implementation throws InvalidCastException, which the catch below logs.
				await ((AppStart)_appStart).NavigateToAppContent();

				if (_migrationService.RestorePurchasesRequired())
				{
					Task.Run(() => Mvx.IoCProvider.Resolve<EoWCompanion.Core.Services.IInAppPurchaseService>().RestoreUnlockAsync(true, false).ConfigureAwait(false)).ConfigureAwait(false);
				}

				// The thank-you page opens once the start counter reaches 5, and only while it is
				// not marked as opened. It opens one second after the content navigation.
				if (_settings.AppStartCounter >= 5 && !_settings.ThankYouOpenedOnce)
				{
					await Task.Delay(1000);
					await _navigationService.Navigate<ThankYouViewModel>();
				}

				// The map check runs only with internet access and only on the first launch of the
				// current app version. It runs on a background thread.
				if (Connectivity.NetworkAccess == NetworkAccess.Internet && VersionTracking.IsFirstLaunchForCurrentVersion)
				{
					Task.Run(CheckMapFiles);
				}
			}
			catch (Exception ex)
			{
				// Any failure above is only logged. If it happens before navigation, the app
				// content is never shown from here.
				_logger.Error(ex);
			}
		}

		/// <summary>
		/// Waits 10 seconds before checking. Only files listed in AvailableMaps that exist on disk
		/// are hashed. A file is added to badFileHashes when its MD5 equals the hash stored for it
		/// in the outdated table, so the list holds file names, not hashes.
		/// </summary>
		private async Task CheckMapFiles()
		{
			await Task.Delay(10 * 1000);

			var mapsOutdated = await Mvx.IoCProvider.Resolve<IMapOutdatedDatabaseRepository>().GetAllAsync();
			var databaseService = Mvx.IoCProvider.Resolve<ISQLiteService>();
            var availableMaps = _settings.MapSettings.AvailableMaps;

            var badFileHashes = new List<String>();
			foreach (var mapOutdated in mapsOutdated)
            {
				if (availableMaps.Contains(mapOutdated.File))
                {
					var filePath = databaseService.GetDatabasePath(Database.Map, mapOutdated.File);
					if (File.Exists(filePath) && GetFileHash(filePath) == mapOutdated.MD5)
						badFileHashes.Add(mapOutdated.File);
				}
            }

			if (badFileHashes.Any())
			{
				// On Yes, this deletes the matched map databases and then opens the download page,
				// even when no map rows matched. On No, nothing happens.
				var config = new ConfirmConfig
				{
					Title = AppResources.LoadingContentViewModel_CheckMapFiles_OutdatedMapsDetected_Title,
					Message = AppResources.LoadingContentViewModel_CheckMapFiles_OutdatedMapsDetected_Message,
					CancelText = AppResources.AlertDialog_Action_No,
					OkText = AppResources.AlertDialog_Action_Yes,
					OnAction = result =>
					{
						if (result)
						{
							var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
							var allMaps = _mapDatabaseRepository.GetAll().ToArray();
							// Map rows are matched by file name against the collected names.
							var mapsToDelete = allMaps.Where(m => badFileHashes.Contains(m.File)).ToArray();
							if (mapsToDelete != null && mapsToDelete.Length > 0)
							{
								var mapSettings = _settings.MapSettings;
								var databaseService = Mvx.IoCProvider.Resolve<ISQLiteService>();

								_logger.Info($"Delete downloaded maps: {String.Join(", ", mapsToDelete.Select(m => m.File))}");

								foreach (var mapToDelete in mapsToDelete)
								{
									databaseService.DeleteDatabase(Database.Map, mapToDelete.File);
									mapSettings.AvailableMaps.Remove(mapToDelete.File);
								}

								// The settings object is assigned back so the shortened
								// AvailableMaps list is stored. The event tells subscribers that
								// the downloaded set changed.
								_settings.MapSettings = mapSettings;
								messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.DownloadedMapsChanged));
							}

							_navigationService.Navigate<MapDownloadViewModel>();
						}
					}
				};
				Mvx.IoCProvider.Resolve<IUserDialogs>().Confirm(config);
			}
		}

		/// <summary>
		/// Returns the file's MD5 as lowercase hex with the separators removed. For example, bytes
		/// 0A 1B become "0A-1B" and then "0a1b". This is the form compared against mapOutdated.MD5.
		/// </summary>
		private string GetFileHash(string path)
		{
			using var md5 = MD5.Create();
			using var stream = File.OpenRead(path);

			var hash = md5.ComputeHash(stream);
			return BitConverter.ToString(hash).Replace("-", String.Empty).ToLowerInvariant();
		}
	}
}
