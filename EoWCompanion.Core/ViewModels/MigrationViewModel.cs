/*
 * Runs the screen that either migrates the app's data or skips the migration, each only after a
 * confirmation dialog. Both paths publish MigrationCompleted, which MasterViewModel uses to
 * rebuild its menu. Both then close this view model and hand over to
 * AppStart.NavigateToAppContent. MigrationIsRunning keeps either command from starting while one
 * is active, and sleep mode stays off during the work. Afterwards sleep mode follows
 * KeepScreenActive again. Error messages appear as alerts only while the view is visible.
 */
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace EoWCompanion.Core.ViewModels
{
	public class MigrationViewModel : MvxViewModel, IDisposable
	{
		public bool MigrationIsRunning { get => migrationIsRunning; set { if (migrationIsRunning == value) return; migrationIsRunning = value; RaisePropertyChanged(() => MigrationIsRunning); } }
		/// <summary>
		/// Set to the most recently constructed instance and never cleared here.
		/// </summary>
		public static MigrationViewModel CurrentInstance { get; private set; }

		public MvxAsyncCommand BeginMigrationCommand { get; }
		public MvxAsyncCommand SkipMigrationCommand { get; }

		/// <summary>
		/// Resolved from the IoC container on every access.
		/// </summary>
		IUserDialogs _userDialogs => Mvx.IoCProvider.Resolve<IUserDialogs>();
		IMvxAppStart _appStart;
		IMvxMessenger _messenger;
		IAppSettings _settings;
		ICoreService _coreService;
		IMigrationService _migrationService;
		IInAppPurchaseService _inAppPurchaseService;
		IMvxNavigationService _navigationService;
		IProgressDialog _progressDialog;
		MvxSubscriptionToken _errorMessageSubscriptionToken;

		private bool migrationIsRunning;

		public MigrationViewModel(
			IMvxAppStart appStart,
			IMvxMessenger messenger,
			IAppSettings settings,
			ICoreService coreService,
			IMigrationService migrationService,
			IInAppPurchaseService inAppPurchaseService,
			IMvxNavigationService navigationService
		)
		{
			_appStart = appStart;
			_messenger = messenger;
			_settings = settings;
			_coreService = coreService;
			_migrationService = migrationService;
			_inAppPurchaseService = inAppPurchaseService;
			_navigationService = navigationService;

			this.BeginMigrationCommand = new MvxAsyncCommand(this.OnBeginMigrationCommandExecute);
			this.SkipMigrationCommand = new MvxAsyncCommand(this.OnSkipMigrationCommandExecute);
			CurrentInstance = this;
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Subscribed on appear and removed on disappear, so errors are only shown while this
			// screen is up; the alert is not awaited.
			_errorMessageSubscriptionToken = _messenger.SubscribeOnMainThread((ErrorMessage error) =>
			{
				_userDialogs.AlertAsync(error.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
			}, MvxReference.Strong);
		}

		public override void ViewDisappeared()
		{
			_messenger.Unsubscribe<ErrorMessage>(_errorMessageSubscriptionToken);
			base.ViewDisappeared();
		}

		private async Task OnBeginMigrationCommandExecute()
		{
			// Created once, hidden until Show, and reused by later attempts.
			if (_progressDialog == null)
				_progressDialog = this._userDialogs.Progress(new ProgressDialogConfig()
				{
					Title = AppResources.ProgressDialog_Loading,
					IsDeterministic = false,
					AutoShow = false
				});
			// Re-entry guard; the dialog setup above runs even when this returns.
			if (MigrationIsRunning) return;
			try
			{
				// Keeps the screen on before the confirmation so a long migration is not
				// interrupted.
				_coreService.DisableSleepmode(true);
				MigrationIsRunning = true;
				var confirm = await this._userDialogs.ConfirmAsync(new ConfirmConfig
				{
					Title = AppResources.AlertDialog_Title_SecurityQuestion,
					Message = AppResources.MigrationViewModel_BeginMigration_SecurityQuestion,
					OkText = AppResources.AlertDialog_Action_Start,
					CancelText = AppResources.AlertDialog_Action_Cancel
				});
				// Cancelling still passes through finally, which clears the flag and restores
				// sleep mode.
				if (!confirm) return;
				_progressDialog.Show();
				_progressDialog.Title = AppResources.ProgressDialog_MigrateData;
				await _migrationService.Migrate();
				// Published only after Migrate completes; if Migrate throws, the event is skipped
				// but finally still runs.
				_messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.MigrationCompleted));
				_progressDialog.Title = AppResources.ProgressDialog_RestoringPurchases;
				// Purchases are restored after migration, with user-visible feedback since silent
				// is false.
				await _inAppPurchaseService.RestoreUnlockAsync(silent: false);
				await this._navigationService.Close(this);
				// NavigateToAppContent belongs to the concrete AppStart type, hence the cast.
				await (_appStart as AppStart).NavigateToAppContent();
			}
			finally
			{
				// Checked because the cancel path returns before Show.
				if (_progressDialog.IsShowing) _progressDialog.Hide();
				MigrationIsRunning = false;
				// Restores the user's setting rather than simply re-enabling sleep.
				_coreService.DisableSleepmode(_settings.KeepScreenActive);
			}
		}

		private async Task OnSkipMigrationCommandExecute()
		{
			if (MigrationIsRunning) return;
			try
			{
				_coreService.DisableSleepmode(true);
				MigrationIsRunning = true;
				var confirm = await this._userDialogs.ConfirmAsync(new ConfirmConfig
				{
					Title = AppResources.AlertDialog_Title_SecurityQuestion,
					Message = AppResources.MigrationViewModel_ConfirmDialog_SkipMigrationWarning,
					OkText = AppResources.AlertDialog_Action_Yes,
					CancelText = AppResources.AlertDialog_Action_No
				});
				if (!confirm) return;
				// Skipping shows no progress dialog and restores no purchases.
				await _migrationService.SkipMigrate();
				_messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.MigrationCompleted));
				await this._navigationService.Close(this);
				await (_appStart as AppStart).NavigateToAppContent();
			}
			finally
			{
				MigrationIsRunning = false;
				_coreService.DisableSleepmode(_settings.KeepScreenActive);
			}
		}

		public void Dispose()
		{
			// Either may be null when the view never appeared or no migration was started.
			_progressDialog?.Dispose();
			_errorMessageSubscriptionToken?.Dispose();
		}
	}
}
