/*
 * Shows one tab of checklist entries, built from the data passed to Prepare. The list can be
 * filtered by done state and by search text, and it can be reversed. Prepare stores the full entry
 * list and derives the title and icon keys. Initialize then restores this group's filter and sort
 * indices from the checklist settings and runs SearchCommand, which rebuilds Data from that full
 * list. Changing ShowDoneIndex or SortOrderIndex, or clearing Filter, runs the search again.
 * Hiding the settings popup saves both indices under keys prefixed with GroupKey.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
	public class CollectableViewModel : MvxViewModel<CollectableRootViewModel.CollectableDataModel>, ICollectableTabViewModel, ITitleTabViewModel, IDisposable
	{
		public string GroupKey
		{
			get => _groupKey;
			private set
			{
				if (string.Equals(_groupKey, value, StringComparison.Ordinal))
				{
					return;
				}

				_groupKey = value;
				RaisePropertyChanged(() => GroupKey);
			}
		}

		public string Filter
		{
			get => _filter;
			set
			{
				if (_filter == value)
				{
					return;
				}

				_filter = value;
				RaisePropertyChanged(() => Filter);
				// Only clearing the filter starts a search here; a non-empty filter takes effect
				// on the next run of SearchCommand.
				if (string.IsNullOrEmpty(_filter))
				{
					SearchCommand.Execute();
				}
			}
		}

		public string ParentTitle => TabTitle;

		public string TabTitle => AppResources.ResourceManager.GetString(_titleKey);

		/// <summary>
		/// Share of done entries with two decimals, e.g. 3 of 8 done gives 100/8*3 = 37.50%. With
		/// an empty list 100f/0 is infinity, and infinity times 0 is NaN.
		/// </summary>
		public string Details => _allData != null ? $"{100f / _allData.Count() * _allData.Count(d => d.IsDone):F2}%" : null;

		public string ProgressText
		{
			get
			{
				// Both numbers are zero-padded to the digit count of the total, e.g. 7 done of 120
				// gives "007 / 120". Unlike Details there is no null check, so this needs Prepare
				// to have run.
				var max = _allData.Count();
				var stringLenght = max.ToString().Length;
				return string.Format("{0:D" + stringLenght + "} / {1:D" + stringLenght + "}", _allData.Count(d => d.IsDone), max);
			}
		}

		public string Icon
		{
			get => _icon;
			private set
			{
				if (string.Equals(_icon, value, StringComparison.Ordinal))
				{
					return;
				}

				_icon = value;
				RaisePropertyChanged(() => Icon);
			}
		}

		public MapEntry SelectedEntry
		{
			get => _selectedEntry;
			set
			{
				if (Equals(_selectedEntry, value))
				{
					return;
				}

				_selectedEntry = value;
				RaisePropertyChanged(() => SelectedEntry);
			}
		}

		public bool ShowEntryPopup
		{
			get => _showEntryPopup;
			set
			{
				if (_showEntryPopup == value)
				{
					return;
				}

				_showEntryPopup = value;
				RaisePropertyChanged(() => ShowEntryPopup);
			}
		}

		public bool ShowSettingsPopup
		{
			get => _showSettingsPopup;
			private set
			{
				if (_showSettingsPopup == value)
				{
					return;
				}

				_showSettingsPopup = value;
				RaisePropertyChanged(() => ShowSettingsPopup);
			}
		}

		public int ShowDoneIndex
		{
			get => _showDoneIndex;
			set
			{
				if (_showDoneIndex == value)
				{
					return;
				}

				_showDoneIndex = value;
				RaisePropertyChanged(() => ShowDoneIndex);
				// Filters again at once, without the progress dialog.
				SearchCommand.Execute(false);
			}
		}

		public int SortOrderIndex
		{
			get => _sortOrderIndex;
			set
			{
				if (_sortOrderIndex == value)
				{
					return;
				}

				_sortOrderIndex = value;
				RaisePropertyChanged(() => SortOrderIndex);
				SearchCommand.Execute(false);
			}
		}

		public MvxCommand<bool> SearchCommand { get; }

		public string Header => string.IsNullOrEmpty(_header) ? null : AppResources.ResourceManager.GetString(_header);

		public string Footer => string.IsNullOrEmpty(_footer) ? null : AppResources.ResourceManager.GetString(_footer);

		public MapEntry[] Data
		{
			get => _data;
			private set
			{
				if (Equals(_data, value))
				{
					return;
				}

				_data = value;
				RaisePropertyChanged(() => Data);
			}
		}

		public MvxAsyncCommand<MapEntry> OpenGuideCommand { get; }

		public MvxAsyncCommand<MapEntry> NavigateToMapCommand { get; }

		public MvxCommand HideMapEntryCommand { get; }

		public MvxCommand ShowSettingsCommand
		{
			get => _showSettingsCommand;
			set
			{
				if (Equals(_showSettingsCommand, value))
				{
					return;
				}

				_showSettingsCommand = value;
				RaisePropertyChanged(() => ShowSettingsCommand);
			}
		}

		public MvxCommand ResetSettingsCommand
		{
			get => _resetSettingsCommand;
			set
			{
				if (Equals(_resetSettingsCommand, value))
				{
					return;
				}

				_resetSettingsCommand = value;
				RaisePropertyChanged(() => ResetSettingsCommand);
			}
		}

		public MvxCommand HideSettingsCommand
		{
			get => _hideSettingsCommand;
			set
			{
				if (Equals(_hideSettingsCommand, value))
				{
					return;
				}

				_hideSettingsCommand = value;
				RaisePropertyChanged(() => HideSettingsCommand);
			}
		}

		/// <summary>
		/// Raised by ShowEntry with the matching entry from the full list, not with the entry that
		/// was passed in.
		/// </summary>
		public event ScrollToMapEntryHandler ScrollToMapEntry;
		
		private readonly IAppSettings _appSettings;
		private readonly IMvxNavigationService _navigationService;
		private readonly IProgressDialog _progressDialog;

		private MapEntry[] _allData;
		private string _groupKey;
		private string _titleKey;
		private string _header;
		private string _footer;
		private string _filter;
		private int _showDoneIndex;
		private int _sortOrderIndex;
		private string _icon;
		private MapEntry _selectedEntry;
		private bool _showEntryPopup;
		private bool _showSettingsPopup;
		private MapEntry[] _data;
		private MvxCommand _showSettingsCommand;
		private MvxCommand _resetSettingsCommand;
		private MvxCommand _hideSettingsCommand;

		public CollectableViewModel(IUserDialogs userDialogs, IAppSettings appSettings, IMvxNavigationService navigationService)
		{
			_appSettings = appSettings;
			_navigationService = navigationService;

			// Created hidden (AutoShow off), shown only by searches that ask for it, and released
			// in Dispose.
			_progressDialog = userDialogs.Progress(new ProgressDialogConfig
			{
				Title = AppResources.ProgressDialog_Loading,
				IsDeterministic = false,
				AutoShow = false,
			});

			SearchCommand = new MvxCommand<bool>(OnSearchCommandExecute);

			// Can execute only for a non-null entry that has a Guide.
			OpenGuideCommand = new MvxAsyncCommand<MapEntry>(OnOpenGuideCommandExecute, entry => entry?.Guide != null);
			NavigateToMapCommand = new MvxAsyncCommand<MapEntry>(OnNavigateToMapCommandExecute);
			HideMapEntryCommand = new MvxCommand(OnHideMapEntryCommandExecute);
			ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
			ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
			HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
		}

		public override void Prepare(CollectableRootViewModel.CollectableDataModel parameter)
		{
			// The array is new, but the entries in it are the shared objects, so done-state
			// changes made on them show up in ProgressText and in later searches.
			_allData = parameter.Data.ToArray();
			// E.g. a Key of "Chests" gives the title key "CollectablePage_Chests_Title" and the
			// icon "Tab_Chests.png".
			_titleKey = "CollectablePage_" + parameter.Key + "_Title";
			_header = parameter.Header;
			_footer = parameter.Footer;

			GroupKey = parameter.Key;
			Icon = "Tab_" + parameter.Key + ".png";
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			// The fields are written directly, so neither setter starts its own search; one search
			// runs at the end. A stored value that does not parse leaves the field at 0.
			if (_appSettings.ChecklistSettings[GroupKey + "::ShowDoneIndex"] is var showDoneSetting && showDoneSetting != null)
			{
				int.TryParse(showDoneSetting.ToString(), out _showDoneIndex);
			}
			if (_appSettings.ChecklistSettings[GroupKey + "::SortOrderIndex"] is var sortOrderSetting && sortOrderSetting != null)
			{
				int.TryParse(sortOrderSetting.ToString(), out _sortOrderIndex);
			}

			SearchCommand.Execute(true);
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Progress texts are recomputed every time the view appears.
			ProgressChanged();
		}

		public void ShowEntry(MapEntry entry)
		{
			// At most one entry stays active, because every active flag is cleared before the
			// match by Key. If nothing matches, all entries end inactive and no event is raised.
			foreach (var activeEntry in _allData.Where(e => e.IsActive))
			{
				activeEntry.IsActive = false;
			}

			var dataEntry = _allData.FirstOrDefault(d => d.Key == entry.Key);
			if (dataEntry != null)
			{
				dataEntry.IsActive = true;
				ScrollToMapEntry?.Invoke(this, dataEntry);
			}
		}

		public void ProgressChanged()
		{
			RaisePropertyChanged(nameof(this.ProgressText));
			RaisePropertyChanged(nameof(this.Details));
			// With ShowDoneIndex 1 or 2, a change in done state can move an entry in or out of the
			// list, so the filter runs again. With 0 the list does not change.
			if (ShowDoneIndex > 0)
			{
				SearchCommand.Execute(false);
			}
		}

		private void OnSearchCommandExecute(bool showLoading)
		{
			try
			{
				// The dialog appears only once the app has loaded and only when the caller asked
				// for it. The finally block hides it even if filtering throws.
				if (FormsApp.ApplicationLoaded && showLoading)
				{
					_progressDialog.Show();
				}
				IEnumerable<MapEntry> allData = _allData.AsEnumerable();
				// 1 keeps only undone entries and 2 only done ones; 0 or any other value keeps all
				// of them.
				switch (ShowDoneIndex)
				{
					case 1:
						allData = allData.Where(e => !e.IsDone);
						break;
					case 2:
						allData = allData.Where(e => e.IsDone);
						break;
				}
				// The text filter runs after the done filter, then ordering is applied. ToArray
				// makes a new array, so the reference check in the Data setter always sees a
				// change and raises it.
				Data = SortData(allData.Where(d => d.DoesMatch(Filter))).ToArray();
			}
			finally
			{
				if (_progressDialog.IsShowing)
				{
					_progressDialog.Hide();
				}
			}
		}

		private async Task OnOpenGuideCommandExecute(MapEntry entry)
		{
			
			// A guide starting with "http" opens in the system browser, tinted with the app's
			// color resources. Any other guide string goes to the navigation service as a path.
			if (entry.Guide.StartsWith("http"))
			{
				await Browser.OpenAsync(entry.Guide, new BrowserLaunchOptions
				{
					LaunchMode = BrowserLaunchMode.SystemPreferred,
					TitleMode = BrowserTitleMode.Show,
					PreferredToolbarColor = (Xamarin.Forms.Color)Application.Current.Resources["PrimaryDarkColor"],
					PreferredControlColor = (Xamarin.Forms.Color)Application.Current.Resources["DefaultTextColor"],
				});
			}
			else
			{
				await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(entry.Guide);
			}
		}

		private async Task OnNavigateToMapCommandExecute(MapEntry entry)
		{
			await _navigationService.Navigate<MapViewModel, string>(entry.Map);
			
			// Polls every 250 ms and ends only when MapViewModel.IsLoaded becomes true. After a
			// further 250 ms the active map view model is looked up and shown the entry.
			do
			{
				await Task.Delay(250);
			}
			while (!MapViewModel.IsLoaded);
			await Task.Delay(250);
			
			var mapViewModel = FormsApp.GetCurrentActiveViewModel<MapViewModel>();
			if (mapViewModel != null)
			{
				await mapViewModel.ShowEntryAsync(entry, true, true);
			}
		}

		private void OnHideMapEntryCommandExecute()
		{
			ShowEntryPopup = false;
		}

		private void OnResetSettingsCommandExecute()
		{
			// The fields are written directly to avoid two separate searches. HideSettingsCommand
			// then saves the zeros and closes the popup, and RaiseAllPropertiesChanged updates the
			// bindings for the new indices.
			_showDoneIndex = 0;
			_sortOrderIndex = 0;
			SearchCommand.Execute(false);
			HideSettingsCommand.Execute();
			this.RaiseAllPropertiesChanged();
		}

		private void OnHideSettingsCommandExecute()
		{
			var settings = _appSettings.ChecklistSettings;
			// These keys are the same ones read back in Initialize.
			settings[GroupKey + "::ShowDoneIndex"] = ShowDoneIndex;
			settings[GroupKey + "::SortOrderIndex"] = SortOrderIndex;
			_appSettings.ChecklistSettings = settings;
			ShowSettingsPopup = false;
		}

		private IEnumerable<MapEntry> SortData(IEnumerable<MapEntry> data)
		{
			// Only index 0 keeps the source order; any other value reverses it.
			return SortOrderIndex == 0 ? data : data.Reverse();
		}

		public void Dispose()
		{
			_progressDialog?.Dispose();
		}
	}
}
