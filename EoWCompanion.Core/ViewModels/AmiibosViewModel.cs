/*
 * Shows amiibos grouped by collection and sorted, and keeps each entry's IsDone flag in sync with
 * a JSON map of key to bool stored in settings. LoadProgress copies the stored map onto the
 * entries. A change to any entry's IsDone goes through OnEntryPropertyChanged to StoreProgress,
 * which rebuilds and saves the map. Two flags keep loading and storing from triggering each other.
 * While the view is visible, a messenger subscription reloads progress on AmiiboChanged events; it
 * is added in ViewAppeared and removed in ViewDisappeared.
 */
using Acr.UserDialogs;
using MvvmCross.Commands;
using Newtonsoft.Json;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using EoWCompanion.Core.ViewModels.Base;

namespace EoWCompanion.Core.ViewModels
{
	public class AmiibosViewModel :
		GroupingSearchableRepositoryDataViewModel<AmiiboGroup, Amiibo>,
		IDisposable,
		IProgressEventViewModel
	{
		#region Variables

		private readonly IAppSettings _appSettings;

		private readonly IMvxMessenger _messenger;
		private MvxSubscriptionToken _subscriptionToken;

		/// <summary>
		/// Set while a store is waiting for group child updates to finish, so that only one store
		/// is pending at a time.
		/// </summary>
		private bool _alreadyWaitingForUpdate = false;

		private bool _isProgressLoading = false;
		private bool _isProgressStoring = false;

		/// <summary>
		/// Starts as true and becomes false in DataLoaded, which performs the first progress load.
		/// </summary>
		private bool _isLoading = true;
		/// <summary>
		/// Tracks whether handlers are attached, because both ViewAppeared and DataLoaded try to
		/// attach them.
		/// </summary>
		private bool _propertyChangedRegistered = false;

		#endregion

		#region ctor

		public AmiibosViewModel(IAppSettings appSettings, IMvxMessenger messenger, IAmiiboDatabaseRepository databaseRepository) : base(appSettings, databaseRepository)
		{
			_appSettings = appSettings;
			_messenger = messenger;
		}

		#endregion

		#region Overrides
		protected override bool shouldGenerateProgressDialog => false;

		#endregion

		#region Properties

		public bool IsLoading
		{
			get => _isLoading;
			private set
			{
				if (_isLoading == value) return;

				_isLoading = value;
				RaisePropertyChanged(() => IsLoading);
			}
		}

		#endregion

		#region Functions

		public override void ViewAppearing()
		{
			base.ViewAppearing();

			// The first load is left to DataLoaded; later appearances reload to pick up changes
			// made elsewhere.
			if (!IsLoading)
			{
				LoadProgress();
			}
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();

			RegisterDataPropertyChanged();

			// A strong reference keeps this handler alive, so the token has to be released in
			// ViewDisappeared or Dispose.
			_subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
			{
				if (e.Event == AppEvent.OccuredEvent.AmiiboChanged && !IsLoading)
				{
					LoadProgress();
				}
			}, MvxReference.Strong);
		}

		public override void ViewDisappeared()
		{
			if (_subscriptionToken != null)
			{
				_messenger.Unsubscribe<AppEvent>(_subscriptionToken);
				_subscriptionToken = null;
			}

			UnregisterDataPropertyChanged();

			base.ViewDisappeared();
		}

		public void RegisterDataPropertyChanged()
		{
			if (_propertyChangedRegistered) return;

			// When AllData is still null, the flag stays false so a later call can attach the
			// handlers.
			if (AllData != null)
			{
				_propertyChangedRegistered = true;

				foreach (Amiibo d in AllData)
				{
					d.PropertyChanged += OnEntryPropertyChanged;
				}
			}
		}

		public void UnregisterDataPropertyChanged()
		{
			if (!_propertyChangedRegistered) return;

			if (AllData != null)
			{
				_propertyChangedRegistered = false;
				foreach (Amiibo d in AllData)
				{
					d.PropertyChanged -= OnEntryPropertyChanged;
				}
			}
		}

		protected override IEnumerable<AmiiboGroup> GroupData(IEnumerable<Amiibo> data)
		{
			// GroupBy keeps groups in order of first appearance; sorting is left to
			// OrderGroupData.
			foreach (var g in data.GroupBy(d => d.Collection))
			{
				var group = new AmiiboGroup();

				foreach (var amiibo in g)
				{
					group.Add(amiibo);
				}

				yield return group;
			}
		}

		protected override IOrderedEnumerable<Amiibo> OrderUngroupData(IEnumerable<Amiibo> data)
		{
			return data.OrderBy(d => d.Name);
		}

		protected override IOrderedEnumerable<AmiiboGroup> OrderGroupData(IEnumerable<AmiiboGroup> group)
		{
			return group.OrderBy(g => g.Collection);
		}

		protected override Task DataLoaded()
		{
			// Entries get their IsDone values before handlers are attached, so this initial
			// assignment does not trigger stores.
			LoadProgress();

			RegisterDataPropertyChanged();
			IsLoading = false;

			return base.DataLoaded();
		}
		#endregion

		private void LoadProgress()
		{
			// Skips reloading while a store is in progress.
			if (_isProgressStoring) return;

			try
			{
				_isProgressLoading = true;

				var progress = JsonConvert.DeserializeObject<IDictionary<string, bool>>(_appSettings.AmiiboProgress);

				foreach (Amiibo entry in AllData.Where(e => !string.IsNullOrEmpty(e.Key)))
				{
					// A key missing from the stored map leaves the entry not done.
					entry.IsDone = progress.ContainsKey(entry.Key) && progress[entry.Key];
				}
			}
			finally
			{
				_isProgressLoading = false;
			}
		}

		private void StoreProgress(string key, bool value)
		{
			// Ignores the IsDone changes that LoadProgress makes itself.
			if (_isProgressLoading) return;

			try
			{
				_isProgressStoring = true;

				var progressDictionary = new Dictionary<string, bool>();

				// The map is rebuilt from every entry that is currently done, keeping one value
				// per key.
				foreach (var entry in AllData.Where(e => !string.IsNullOrEmpty(e.Key) && e.IsDone))
				{
					if (!progressDictionary.ContainsKey(entry.Key))
					{
						progressDictionary.Add(entry.Key, entry.IsDone);
					}
					else if (!progressDictionary[entry.Key])
					{
						progressDictionary[entry.Key] = entry.IsDone;
					}
				}

				// The changed entry's value overrides the rebuilt map, so an unchecked entry is
				// written as false. For example, with A done and B just unchecked, the saved map
				// is {"A":true,"B":false}.
				if (progressDictionary.ContainsKey(key))
				{
					progressDictionary[key] = value;
				}
				else
				{
					progressDictionary.Add(key, value);
				}

				var serParseJson = JsonConvert.SerializeObject(progressDictionary);
				_appSettings.SetProgress("AmiiboProgress", serParseJson);
			}
			finally
			{
				_isProgressStoring = false;
			}
		}

		private async void OnEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsDone")
			{
				if (sender is Amiibo entry)
				{
					// Further IsDone changes are dropped while a store is pending, but that store
					// rebuilds from all entries after the wait.
					if (_alreadyWaitingForUpdate) return;

					try
					{
						_alreadyWaitingForUpdate = true;

						// Polls every 200 ms until the group finishes changing its children, so a
						// bulk change ends in a single store.
						while (ProgressBaseGroup<Amiibo>.IsChangingChilds)
						{
							await Task.Delay(200);
						}

						StoreProgress(entry.Key, entry.IsDone);
					}
					finally
					{
						_alreadyWaitingForUpdate = false;
					}
				}
			}
		}

		#region IDisposable
		public void Dispose()
		{
			// Ends the messenger subscription if it is still active; entry handlers are not
			// detached here.
			_subscriptionToken?.Dispose();
		}
		#endregion
	}
}
