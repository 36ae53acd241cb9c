/*
 * Lists repository records of TData, filtered by a search text and ordered by an overridable sort,
 * and takes its initial search text as the navigation parameter. Prepare stores that text, and
 * Initialize then restores the saved sort direction and group filter before starting a background
 * load of all records. When the load finishes, SearchCommand applies the filter. Until then
 * AllData is null and every search returns early. The settings popup's hide command saves the
 * settings under type-prefixed keys and searches again, and the reset command clears them and then
 * reuses the hide path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace EoWCompanion.Core.ViewModels.Base
{
	public abstract class SearchableRepositoryDataWithFilterViewModel<TData> : MvxViewModel<string>
		where TData : ISearchable
	{
		private readonly IDatabaseRepository<TData> _databaseRepository;
		private int _sortOrderIndex;

		protected string filter;

		protected IProgressDialog progressDialog;
		protected IAppSettings appSettings;

		/// <summary>
		/// Key prefix for the stored settings; for a TData named Item the sort key is
		/// "Item::SortOrderIndex".
		/// </summary>
		protected virtual string checklistSettingsPrefix =>
			typeof(TData).Name;

		protected virtual bool shouldGenerateProgressDialog => true;

		protected TData[] AllData { get; private set; }

		public string Filter
		{
			get => filter;
			set
			{
				if (string.Equals(filter, value, StringComparison.Ordinal))
					return;

				filter = value;
				RaisePropertyChanged(() => Filter);

				// Clearing the text re-runs the search at once; non-empty text is applied only
				// when SearchCommand executes.
				if (string.IsNullOrEmpty(filter))
					SearchCommand.Execute();
			}
		}

		private bool _showSettingsPopup;

		public bool ShowSettingsPopup
		{
			get => _showSettingsPopup;
			private set
			{
				if (_showSettingsPopup == value)
					return;

				_showSettingsPopup = value;
				RaisePropertyChanged(() => ShowSettingsPopup);
			}
		}

		public int SortOrderIndex
		{
			get => _sortOrderIndex;
			set
			{
				if (_sortOrderIndex == value)
					return;

				_sortOrderIndex = value;
				RaisePropertyChanged(() => SortOrderIndex);
			}
		}

		private GroupFilterEntry[] _showGroupFilter;

		public GroupFilterEntry[] ShowGroupFilter
		{
			get => _showGroupFilter;
			private set
			{
				// Reference comparison: a freshly allocated empty array still counts as a change.
				if (Equals(_showGroupFilter, value))
					return;

				_showGroupFilter = value;
				RaisePropertyChanged(() => ShowGroupFilter);
			}
		}

		private TData[] _data;

		public TData[] Data
		{
			get => _data;
			protected set
			{
				if (Equals(_data, value))
					return;

				_data = value;
				RaisePropertyChanged(() => Data);
			}
		}

		public MvxCommand SearchCommand { get; }
		public MvxCommand ShowSettingsCommand { get; }
		public MvxCommand ResetSettingsCommand { get; }
		public MvxCommand HideSettingsCommand { get; }

		protected SearchableRepositoryDataWithFilterViewModel(IAppSettings settings, IDatabaseRepository<TData> databaseRepository)
		{
			_databaseRepository = databaseRepository;
			appSettings = settings;
			GenerateProgressDialog();
			ShowGroupFilter = new GroupFilterEntry[0];

			SearchCommand = new MvxCommand(OnSearchCommandExecute);
			ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
			ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
			HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
		}

		public override void Prepare(string parameter)
		{
			// MvvmCross calls Prepare before Initialize. Writing the field instead of Filter skips
			// the notification and the immediate search, and the first search after loading uses
			// this text.
			filter = parameter;
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			var showGroupFilter = appSettings.ChecklistSettings[$"{checklistSettingsPrefix}::ShowGroupFilter"];
			if (showGroupFilter != null)
				ShowGroupFilter = JsonConvert.DeserializeObject<GroupFilterEntry[]>(showGroupFilter.ToString());

			var sortOrderIndex = appSettings.ChecklistSettings[$"{checklistSettingsPrefix}::SortOrderIndex"];
			// Bypasses SortOrderIndex, so bindings are not notified; unparsable text leaves the
			// index at 0.
			if (sortOrderIndex != null) int.TryParse(sortOrderIndex.ToString(), out _sortOrderIndex);

			LoadAdditionalChecklistSettings(appSettings.ChecklistSettings);

			// Fire-and-forget: the caller's await ends before records arrive, and the continuation
			// sets AllData, awaits DataLoaded, then searches.
			Task.Run(() =>
				{
					_databaseRepository.GetAllAsync()
						.ContinueWith(async data =>
							{
								AllData = (await data).ToArray();
								await DataLoaded();
								SearchCommand.Execute();
							});
				}
			);
		}

		/// <summary>
		/// A constant key keeps the input order, because LINQ's OrderBy is stable.
		/// </summary>
		protected virtual IOrderedEnumerable<TData> OrderData(IEnumerable<TData> data) =>
			data.OrderBy(d => 1);

		protected virtual Task DataLoaded() => Task.CompletedTask;

		protected virtual void OnSearchCommandExecute()
		{
			try
			{
				if (AllData == null)
					return;

				if (progressDialog == null)
					GenerateProgressDialog();

				// The dialog is shown only after the app is loaded; before that the search runs
				// without it.
				if (FormsApp.ApplicationLoaded)
					progressDialog?.Show();

				// A zero index keeps OrderData's order and any other value reverses it. For
				// example, with index 1, records ordered X, Y become Y, X.
				Data = SortOrderIndex == 0
					? OrderData(PrefilterAllData(AllData).Where(d => d.DoesMatch(Filter))).ToArray()
					: OrderData(PrefilterAllData(AllData).Where(d => d.DoesMatch(Filter))).Reverse().ToArray();
			}
			finally
			{
				// The finally block also runs after the early return and hides a dialog only if it
				// is showing.
				if (progressDialog?.IsShowing == true)
					progressDialog?.Hide();
			}
		}

		protected void GenerateProgressDialog()
		{
			if (FormsApp.ApplicationLoaded && progressDialog == null && shouldGenerateProgressDialog)
			{
				var dialogService = Mvx.IoCProvider.Resolve<IUserDialogs>();

				progressDialog = dialogService.Progress(new ProgressDialogConfig
					{
						Title = AppResources.ProgressDialog_Loading,
						IsDeterministic = false,
						AutoShow = false
					}
				);
			}
		}

		private void OnResetSettingsCommandExecute()
		{
			ResetAdditionalChecklistSettings();
			ShowGroupFilter = new GroupFilterEntry[0];
			// The setter raises a notification only when the index was not already 0.
			SortOrderIndex = 0;

			SearchCommand.Execute();

			HideSettingsCommand.Execute();
			// Refreshes every binding, including values written without notification.
			RaiseAllPropertiesChanged();
		}

		private void OnHideSettingsCommandExecute()
		{
			var checklistSettings = appSettings.ChecklistSettings;
			StoreAdditionalChecklistSettings(checklistSettings);
			checklistSettings[$"{checklistSettingsPrefix}::SortOrderIndex"] = SortOrderIndex;
			// Stored as JSON text; Initialize reads it back with ToString and DeserializeObject.
			checklistSettings[$"{checklistSettingsPrefix}::ShowGroupFilter"] = JsonConvert.SerializeObject(ShowGroupFilter);
			appSettings.ChecklistSettings = checklistSettings;

			ShowSettingsPopup = false;
			SearchCommand.Execute();
		}

		protected virtual IEnumerable<TData> PrefilterAllData(TData[] data) => data;

		protected virtual void LoadAdditionalChecklistSettings(SafeDictionary<string, object> settings)
		{
		}

		protected virtual void ResetAdditionalChecklistSettings()
		{
		}

		protected virtual void StoreAdditionalChecklistSettings(SafeDictionary<string, object> settings)
		{
		}
	}
}
