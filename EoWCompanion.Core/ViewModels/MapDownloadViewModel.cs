/*
 * Lists downloadable map packages as selectable options, one per download tag, and downloads the
 * selected ones through the file download service while a progress dialog shows progress.
 * ViewAppeared subscribes to download, error-message and connectivity events and builds the
 * options. ViewDisappeared removes those subscriptions, so the handlers run only while the view is
 * shown. When a download succeeds, the returned file names are added to AvailableMaps,
 * DownloadedMapsChanged is published and the first available overworld map is opened. On failure,
 * the first response string is shown as an error.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Acr.UserDialogs;

using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;

using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NLog;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
	public class MapDownloadViewModel : MvxViewModel, IDisposable
	{
		/// <summary>
		/// Represents one selectable package. Title and Size are resource strings keyed by the tag:
		/// tag "X" reads DB_MAPS_X_TAG and DB_MAPS_X_TAG_SIZE. A missing key leaves the value null.
		/// </summary>
		public class DownloadViewModel : INotifyPropertyChanged
		{
			private string _title;
			private string _size;
			private bool _isSelected;

			public string Tag { get; }

			public string Title
			{
				get => _title;
				private set
				{
					// Each setter raises PropertyChanged only on a real change, and strings are
					// compared ordinally.
					if (String.Equals(_title, value, StringComparison.Ordinal))
						return;

					_title = value;
					OnPropertyChanged();
				}
			}

			public string Size
			{
				get => _size;
				private set
				{
					if (String.Equals(_size, value, StringComparison.Ordinal))
						return;
						
					_size = value;
					OnPropertyChanged();
				}
			}

			public bool IsSelected
			{
				get => _isSelected;
				set
				{
					if (_isSelected == value)
						return;

					_isSelected = value;
					OnPropertyChanged();
				}
			}

			public event PropertyChangedEventHandler PropertyChanged;

			public DownloadViewModel(string tag, bool isSelected)
			{
				Tag = tag;
				Title = AppResources.ResourceManager.GetString($"DB_MAPS_{Tag}_TAG");
				Size = AppResources.ResourceManager.GetString($"DB_MAPS_{Tag}_TAG_SIZE");
				IsSelected = isSelected;
			}

			protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private readonly IAppSettings _settings;
		private readonly IMvxMessenger _messenger;
		private readonly IUserDialogs _userDialogs;
		private readonly IMvxNavigationService _navigationService;
		private readonly IFileDownloadService _downloadService;
		private readonly ISQLiteService _databaseService;
		private readonly ICoreService _coreService;
		private readonly IMapDatabaseRepository _mapDatabaseRepository;

		private IProgressDialog _progressDialog;

		private MvxSubscriptionToken _errorMessageSubscriptionToken;

		/// <summary>
		/// Download is allowed only when at least one option is selected. It is false while Options
		/// is still null.
		/// </summary>
		private bool AllowMapDownload => Options != null && Options.Any(o => o.IsSelected);

		public bool ShowMobileConnectionWarning
		{
			get
			{
				// True when no connection profile is WiFi or Ethernet, which includes an empty
				// profile list.
				return Connectivity.ConnectionProfiles.All(p => p != ConnectionProfile.WiFi && p != ConnectionProfile.Ethernet);
			}
		}

		private DownloadViewModel[] _options;
		public DownloadViewModel[] Options
		{
			get => _options;
			private set
			{
				// Equals compares array references, so every newly built array replaces the old
				// one. The setter also raises notifications for the derived HasMultipleOptions and
				// AllowMapDownload.
				if (Equals(_options, value))
					return;

				_options = value;
				RaisePropertyChanged(() => HasMultipleOptions);
				RaisePropertyChanged(() => AllowMapDownload);
				RaisePropertyChanged(() => Options);
			}
		}
		/// <summary>
		/// When Options is null, null &gt; 1 evaluates to false.
		/// </summary>
		public bool HasMultipleOptions { get => Options?.Length > 1; }

		public bool ShowDownloadProgress { get => _downloadService != null && _downloadService.IsRunning; }

		public MvxCommand<DownloadViewModel> ToggleOptionSelectedCommand { get; }
		public MvxCommand DownloadMapDataCommand { get; }

		private readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

		public MapDownloadViewModel(IAppSettings settings, IMvxMessenger messenger, IUserDialogs userDialogs, IMvxNavigationService navigationService, ICoreService coreService, IFileDownloadService downloadService, ISQLiteService databaseService, IMapDatabaseRepository mapDatabaseRepository)
		{
			_settings = settings;
			_messenger = messenger;
			_userDialogs = userDialogs;
			_navigationService = navigationService;
			_downloadService = downloadService;
			_databaseService = databaseService;
			_coreService = coreService;
			_mapDatabaseRepository = mapDatabaseRepository;

			ToggleOptionSelectedCommand = new MvxCommand<DownloadViewModel>(OnToggleOptionSelectedCommandExecute);
			DownloadMapDataCommand = new MvxCommand(OnDownloadMapDataCommandExecute);
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();

			_downloadService.DownloadProgressChanged += OnDownloadProgressChanged;
			_downloadService.DownloadFinished += OnDownloadFinished;
			_errorMessageSubscriptionToken = _messenger.SubscribeOnMainThread<ErrorMessage>(error =>
			{
				_userDialogs.AlertAsync(error.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
			}, MvxReference.Strong);
			Connectivity.ConnectivityChanged += OnConnectivityChanged;

			// The dialog is created on the main thread and stays hidden until a download starts or
			// progress arrives.
			MainThread.BeginInvokeOnMainThread(() => {
				_progressDialog = _userDialogs.Progress(new ProgressDialogConfig {
					Title = AppResources.ProgressDialog_Loading,
					IsDeterministic = true,
					AutoShow = false
				});
			});

			// availableMaps and allMaps are captured once here. The delayed refresh below reuses
			// these snapshots and rereads only the download tags.
			var availableMaps = _settings.MapSettings.AvailableMaps;
			var allMaps = _mapDatabaseRepository.GetAll().ToArray();
			void RefreshOptions()
			{
				// Options are ordered by the tag's order ID and then by tag text. An option starts
				// selected when any map with its tag has a file missing from AvailableMaps. A tag
				// with no map rows starts unselected, because All on an empty sequence is true.
				Options = _mapDatabaseRepository.GetAllDownloadTags()
				    .OrderBy(tag => tag.GetOrderIDFromMapTag())
				    .ThenBy(tag => tag)
				    .Select(tag => new DownloadViewModel(tag, !allMaps.Where(m => m.Tag == tag).All(m => availableMaps.Contains(m.File)))).ToArray();
			
				// A single option is always preselected, so it can be downloaded without toggling.
				if (!HasMultipleOptions && Options.Any())
				{
					Options.First().IsSelected = true;
				}
			}

			RefreshOptions();
			// If no tags were found, one more attempt runs 3 seconds later on a background thread.
			if (Options == null || !Options.Any())
			{
				Task.Run(async () =>
				{
					await Task.Delay(TimeSpan.FromSeconds(3));
					RefreshOptions();
				});
			}

			RaisePropertyChanged(nameof(ShowMobileConnectionWarning));
		}

		public override void ViewDisappeared()
		{
			// Undoes each subscription made in ViewAppeared. The token itself is disposed only in
			// Dispose.
			Connectivity.ConnectivityChanged -= OnConnectivityChanged;
			_messenger.Unsubscribe<ErrorMessage>(_errorMessageSubscriptionToken);

			base.ViewDisappeared();

			_downloadService.DownloadProgressChanged -= OnDownloadProgressChanged;
			_downloadService.DownloadFinished -= OnDownloadFinished;
		}

		private void OnToggleOptionSelectedCommandExecute(DownloadViewModel viewModel)
		{
			viewModel.IsSelected = !viewModel.IsSelected;
		}

		private async void OnDownloadMapDataCommandExecute()
		{
			if (!AllowMapDownload)
				return;

			// Screen sleep is disabled during the download. The finally block restores the
			// KeepScreenActive setting whether the download returns or throws.
			_coreService.DisableSleepmode(true);

			try
			{
				var packageTags = Options
				.Where(o => o.IsSelected)
				.Select(o => o.Tag)
				.ToArray();

				if (packageTags.Any())
				{

					// Resets the dialog to 0% and shows it on the main thread before the download
					// starts.
					MainThread.BeginInvokeOnMainThread(() =>
					{
						_progressDialog.PercentComplete = 0;
						_progressDialog.Title = AppResources.ProgressDialog_Loading;
						_progressDialog.Show();
					});

					var success = await _downloadService.StartDownloadAsync(_databaseService.GetDatabasePath(Database.MapDirectory), packageTags);
					// On a false result the dialog is hidden here. Otherwise, hiding it is left to
					// OnDownloadFinished.
					if (!success)
						_progressDialog.Hide();
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
			finally
			{
				_coreService.DisableSleepmode(_settings.KeepScreenActive);
			}
		}

		/// <summary>
		/// progress is a percentage and reopens the dialog if it was hidden. Convert.ToInt32 rounds
		/// half to even, so 42.5 becomes 42 and 42.6 becomes 43. Android keeps the loading title,
		/// while other platforms show the value with two decimals, such as "42.57%".
		/// </summary>
		private void OnDownloadProgressChanged(object sender, double progress)
		{
			MainThread.BeginInvokeOnMainThread(() => {
				if (!_progressDialog.IsShowing)
					_progressDialog.Show();

				_progressDialog.PercentComplete = Convert.ToInt32(progress);
				_progressDialog.Title = Device.RuntimePlatform == DevicePlatform.Android.ToString() ? AppResources.ProgressDialog_Loading : $"{progress:F2}%";
			});
		}

		/// <summary>
		/// Forces the dialog to 100%, waits 200 ms, then hides it. On success the response strings
		/// are treated as file names; on failure they are treated as error text.
		/// </summary>
		private async void OnDownloadFinished(object sender, bool success, params string[] response)
		{
			OnDownloadProgressChanged(this, 100);
			await Task.Delay(200);

			MainThread.BeginInvokeOnMainThread(() => {
				_progressDialog.Hide();
			});

			if (success)
			{
				var mapSettings = _settings.MapSettings;
				// Each file name is added only if it is not already listed. The settings object is
				// then assigned back so the change is stored.
				foreach (var availableMap in response)
				{
					if (!mapSettings.AvailableMaps.Contains(availableMap))
						mapSettings.AvailableMaps.Add(availableMap);
				}
				_settings.MapSettings = mapSettings;
				_messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.DownloadedMapsChanged));

				// Orders maps with primary ones first, then by tag order ID, level and ID. The
				// first overworld map whose file is available is chosen. No match yields null, and
				// no navigation happens.
				var mapKeyToOpen = (await _mapDatabaseRepository.GetAllAsync()).OrderByDescending(m => m.Primary).ThenBy(m => m.Tag.GetOrderIDFromMapTag()).ThenBy(m => m.Level).ThenBy(m => m.ID).FirstOrDefault(m => m.Type == _mapDatabaseRepository.OverworldTypeKey && mapSettings.AvailableMaps.Contains(m.File))?.Key;
				if (!String.IsNullOrEmpty(mapKeyToOpen))
					await _navigationService.Navigate<MapViewModel, string>(mapKeyToOpen);
			}
			else if (response.Any() && !String.IsNullOrEmpty(response.First()))
			{
				_userDialogs.Alert(response.First(), AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
			}
		}

		private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
		{
			RaisePropertyChanged(() => ShowMobileConnectionWarning);
		}

		/// <summary>
		/// Event handlers are not unhooked here; that happens in ViewDisappeared.
		/// </summary>
		public void Dispose()
		{
			_progressDialog?.Dispose();

			_errorMessageSubscriptionToken?.Dispose();
		}
	}
}
