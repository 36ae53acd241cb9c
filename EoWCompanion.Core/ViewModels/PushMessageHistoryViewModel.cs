/*
 * Shows the stored push messages filtered by a search text, with sticky ones on top and the rest
 * newest first, and lets the user open, pin or delete one. While the view is visible, each
 * PushDataChanged app event rebuilds the list. SearchCommand also rebuilds it, behind a progress
 * dialog, and runs each time the view appears.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;

namespace EoWCompanion.Core.ViewModels
{
	public class PushMessageHistoryViewModel : MvxViewModel, IDisposable
	{
		private readonly IMvxMessenger _messenger;
		private readonly IMvxNavigationService _navigationService;
		private readonly IPushDataFileRepository _pushDataRepository;
		private readonly IProgressDialog _progressDialog;

		private MvxSubscriptionToken _subscriptionToken;

		private string _filter;
		public string Filter
		{
			get => _filter;
			set
			{
				if (string.Equals(_filter, value, StringComparison.Ordinal))
					return;

				_filter = value;
				RaisePropertyChanged(() => Filter);

				// Clearing the filter reruns the search at once; a non-empty filter waits for
				// SearchCommand.
				if (string.IsNullOrEmpty(_filter))
					SearchCommand.Execute();
			}
		}

		private PushData[] _data;
		public PushData[] Data
		{
			get => _data;
			private set
			{
				if (Equals(_data, value))
					return;

				_data = value;
				RaisePropertyChanged(() => Data);
			}
		}

		public MvxCommand SearchCommand { get; }
		public MvxCommand<PushData> NavigateToCommand { get; }
		public MvxCommand<PushData> ToggleStickyCommand { get; }
		public MvxCommand<PushData> DeleteCommand { get; }



		public PushMessageHistoryViewModel(IUserDialogs userDialogs, IMvxMessenger messenger, IMvxNavigationService navigationService,
			IPushDataFileRepository pushDataRepository)
		{
			_messenger = messenger;
			_navigationService = navigationService;
			_pushDataRepository = pushDataRepository;

			_progressDialog = userDialogs.Progress(new ProgressDialogConfig
			{
				Title = AppResources.ProgressDialog_Loading,
				IsDeterministic = false,
				AutoShow = false
			});

			SearchCommand = new MvxCommand(OnSearchCommandExecute);
			NavigateToCommand = new MvxCommand<PushData>(OnNavigateToCommandExecute);
			ToggleStickyCommand = new MvxCommand<PushData>(OnToggleStickyCommandExecute);
			DeleteCommand = new MvxCommand<PushData>(OnDeleteCommandExecute);
		}


		public override void ViewAppeared()
		{
			base.ViewAppeared();

			// Subscribed with a strong reference for as long as the view is visible, so the
			// handler stays alive until ViewDisappeared unsubscribes it.
			_subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
			{
				if (e.Event == AppEvent.OccuredEvent.PushDataChanged)
					UpdateData();
			}, MvxReference.Strong);

			SearchCommand.Execute();
		}
		public override void ViewDisappeared()
		{
			if (_subscriptionToken is object)
			{
				_messenger.Unsubscribe<AppEvent>(_subscriptionToken);
				_subscriptionToken = null;
			}

			base.ViewDisappeared();
		}

		private void OnSearchCommandExecute()
		{
			try
			{
				// The dialog is shown only after the app has finished loading. The finally block
				// hides it even if UpdateData throws.
				if (FormsApp.ApplicationLoaded)
					_progressDialog.Show();

				UpdateData();
			}
			finally
			{
				if (_progressDialog.IsShowing)
					_progressDialog.Hide();
			}
		}

		private void OnNavigateToCommandExecute(PushData data)
		{
			_navigationService.Navigate<PushMessageViewModel, PushData>(data);
		}
		/// <summary>
		/// Only flips and persists the flag. Data is rebuilt, and the item moved, the next time
		/// UpdateData runs.
		/// </summary>
		private void OnToggleStickyCommandExecute(PushData data)
		{
			data.Sticky = !data.Sticky;
			_pushDataRepository.ModifyData(data);
		}
		private void OnDeleteCommandExecute(PushData data)
		{
			_pushDataRepository.RemoveData(data);
		}

		private void UpdateData()
		{
			var allData = _pushDataRepository.GetAll();
			// Sticky items sort first, because true orders above false when descending, and each
			// group is then ordered newest first by Received.
			Data = allData.Where(d => d.DoesMatch(Filter))
				.OrderByDescending(d => d.Sticky)
				.ThenByDescending(d => d.Received)
				.ToArray();
		}

		/// <summary>
		/// Releases the dialog and any subscription still held, for example when the view never
		/// reported that it disappeared.
		/// </summary>
		public void Dispose()
		{
			_progressDialog?.Dispose();
			_subscriptionToken?.Dispose();
		}
	}
}
