/*
 * Works the same way as the direct-data list view model, but is typed to also carry a single TData
 * as its navigation result. The navigation parameter goes into AllData, and Initialize restores
 * the sort direction and group filter from the checklist settings and searches. Each search
 * prefilters, matches Filter, orders, optionally reverses and publishes the result to Data.
 * Closing the settings popup saves both values and searches again, and resetting clears them and
 * then closes the popup. Subclasses adjust the ordering, the prefilter and any extra saved
 * settings through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace EoWCompanion.Core.ViewModels.Base
{
    /// <summary>
    /// The attribute steers callers toward SearchableNavigationContainerViewModel, which passes its
    /// result through a container instead.
    /// </summary>
    [Obsolete("Return does not work properly with MVX, use SearchableNavigationContainerViewModel instead")]
    public abstract class SearchableDirectDataWithResultViewModel<TData> : MvxViewModel<TData[], TData>
        where TData : ISearchable
    {
        /// <summary>
        /// Default key prefix is the TData type name, so the keys read like "Item::ShowGroupFilter"
        /// for a TData called Item.
        /// </summary>
        protected virtual string checklistSettingsPrefix => typeof(TData).Name;

        /// <summary>
        /// Override this if you need custom behaviour for the progress dialog.
        /// </summary>
        protected virtual bool shouldGenerateProgressDialog => true;

        /// <summary>
        /// All data the navigation was based upon.
        /// </summary>
        protected TData[] AllData { get; private set; }

        /// <summary>
        /// Non-zero means the ordered results are reversed. Initialize fills this field without a
        /// change notification.
        /// </summary>
        private int _sortOrderIndex;
        protected string filter;
        protected IProgressDialog progressDialog;
        protected IAppSettings appSettings;

        private bool _showSettingsPopup;
        private GroupFilterEntry[] _showGroupFilter;
        private TData[] _data;

        public string Filter
        {
            get => filter;
            set
            {
                if (string.Equals(filter, value, StringComparison.Ordinal))
                    return;

                filter = value;
                RaisePropertyChanged(() => Filter);

                // A non-empty filter does not search by itself, so something must still execute
                // SearchCommand. An empty or null one restores the full list immediately.
                if (string.IsNullOrEmpty(filter))
                    SearchCommand.Execute();
            }
        }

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

        public GroupFilterEntry[] ShowGroupFilter
        {
            get => _showGroupFilter;
            private set
            {
                // Reference comparison: a fresh empty array, as assigned on reset, still counts as
                // a change.
                if (Equals(_showGroupFilter, value))
                    return;

                _showGroupFilter = value;
                RaisePropertyChanged(() => ShowGroupFilter);
            }
        }

        public TData[] Data
        {
            get => _data;
            protected set
            {
                // Reference comparison again. A search produces a new array via ToArray, so
                // results are normally republished.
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

        protected SearchableDirectDataWithResultViewModel(IAppSettings settings)
        {
            appSettings = settings;

            // Returns without a dialog while FormsApp.ApplicationLoaded is false, and the search
            // creates one on demand later.
            GenerateProgressDialog();
            ShowGroupFilter = new GroupFilterEntry[0];

            SearchCommand = new MvxCommand(OnSearchCommandExecute);
            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        public override void Prepare(TData[] data)
        {
            // AllData stays null until this runs, and searches before then return without touching
            // Data.
            AllData = data;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            var groupFilterRaw = appSettings.ChecklistSettings[$"{checklistSettingsPrefix}::ShowGroupFilter"];
            // Skipped when nothing is stored, so the group filter stays the empty array set in the
            // constructor.
            if (groupFilterRaw != null)
                ShowGroupFilter = JsonConvert.DeserializeObject<GroupFilterEntry[]>(groupFilterRaw.ToString());

            var sortOrderRaw = appSettings.ChecklistSettings[$"{checklistSettingsPrefix}::SortOrderIndex"];
            // Writes into _sortOrderIndex without raising SortOrderIndex. A value that is not an
            // integer becomes 0.
            if (sortOrderRaw != null)
                int.TryParse(sortOrderRaw.ToString(), out _sortOrderIndex);

            LoadAdditionalChecklistSettings(appSettings.ChecklistSettings);

            // Search once every saved setting, including the subclass ones, is restored.
            SearchCommand.Execute();
        }

        /// <summary>
        /// Orders data in the way the search should output rresults.
        /// </summary>
        /// <param name="data">The filtered data.</param>
        protected virtual IOrderedEnumerable<TData> OrderData(IEnumerable<TData> data) => data.OrderBy(d => 1);

        /// <summary>
        /// Searches for data.
        /// </summary>
        protected virtual void OnSearchCommandExecute()
        {
            // Even on the early return below, finally runs, and it hides the dialog only if it is
            // showing.
            try
            {
                if (AllData == null)
                    return;

                if (progressDialog == null)
                    GenerateProgressDialog();

                // Shown only after the app has loaded, and only if a dialog was created.
                if (FormsApp.ApplicationLoaded) progressDialog?.Show();

                var data = PrefilterAllData(AllData);

                // Filtering and ordering are shared by both branches, and only the Reverse
                // differs. The default OrderData keeps input order because it sorts every item by
                // the constant 1 with a stable OrderBy, so [X, Y] reversed gives [Y, X].
                Data = SortOrderIndex != 0 ? OrderData(data.Where(d => d.DoesMatch(Filter))).Reverse().ToArray()
                                            : OrderData(data.Where(d => d.DoesMatch(Filter))).ToArray();
            }
            finally
            {
                if (progressDialog?.IsShowing ?? false)
                    progressDialog?.Hide();
            }
        }

        /// <summary>
        /// Generates progress dialog, if needed.
        /// </summary>
        protected void GenerateProgressDialog()
        {
            // The null check means repeated calls never make a second dialog.
            if (FormsApp.ApplicationLoaded && progressDialog == null && shouldGenerateProgressDialog)
            {
                var userDialog = Mvx.IoCProvider.Resolve<IUserDialogs>();
                // An indeterminate, hidden "loading" dialog that the search shows and then hides.
                progressDialog = userDialog.Progress(new ProgressDialogConfig
                {
                    Title = AppResources.ProgressDialog_Loading,
                    IsDeterministic = false,
                    AutoShow = false
                });
            }
        }

        private void OnResetSettingsCommandExecute()
        {
            // The subclass reset comes first so the search and the save performed by
            // HideSettingsCommand use cleared values.
            ResetAdditionalChecklistSettings();

            ShowGroupFilter = new GroupFilterEntry[0];
            SortOrderIndex = 0;
            SearchCommand.Execute();

            // Saves the defaults, closes the popup and searches again.
            HideSettingsCommand.Execute();

            // Notifies every property so that bindings to subclass state also refresh.
            RaiseAllPropertiesChanged();
        }

        private void OnHideSettingsCommandExecute()
        {
            // The settings dictionary is modified and then assigned back through the
            // ChecklistSettings setter.
            var checklistSettings = appSettings.ChecklistSettings;

            StoreAdditionalChecklistSettings(checklistSettings);

            // Boxed int. The reader parses it from ToString.
            checklistSettings[$"{checklistSettingsPrefix}::SortOrderIndex"] = SortOrderIndex;
            checklistSettings[$"{checklistSettingsPrefix}::ShowGroupFilter"] = JsonConvert.SerializeObject(ShowGroupFilter);
            appSettings.ChecklistSettings = checklistSettings;

            ShowSettingsPopup = false;
            SearchCommand.Execute();
        }

        /// <summary>
        /// Default hooks do nothing. The prefilter runs before matching Filter, and the three
        /// settings hooks are called from Initialize, reset and hide.
        /// </summary>
        protected virtual IEnumerable<TData> PrefilterAllData(TData[] data) => data;
        protected virtual void LoadAdditionalChecklistSettings(SafeDictionary<string, object> settings) { }
        protected virtual void ResetAdditionalChecklistSettings() { }
        protected virtual void StoreAdditionalChecklistSettings(SafeDictionary<string, object> settings) { }
    }
}
