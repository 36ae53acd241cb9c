/*
 * Uploads local progress data to a server and returns a sync ID, or downloads data for a given ID,
 * through the HTTP client service. SyncID is stored in AppSettings, and its setter normalizes
 * input into dash-separated groups. Both commands send the trimmed ID only when it passes
 * SyncIDIsValid, and null otherwise. A response starting with "ERROR" is shown as a message
 * instead of being treated as data. Upload can run only once per instance, because UploadAllowed
 * turns false when it starts and is never reset.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using NLog;

namespace EoWCompanion.Core.ViewModels
{
	public class CrossPlatformSyncViewModel : DataHandlingBaseViewModel
	{
		public string SyncID
		{
			get => AppSettings.CrossPlatformSyncID;
			set
			{
				// The raw input is compared with the stored cleaned form, so "abcde" differs from
				// a stored "ABCDE" and is cleaned and stored again.
				if (string.Equals(SyncID, value, StringComparison.Ordinal))
				{
					return;
				}

				AppSettings.CrossPlatformSyncID = CleanUpCode(value);
				RaisePropertyChanged(() => DownloadAllowed);
				RaisePropertyChanged(() => UploadAllowed);
				RaisePropertyChanged(() => SyncID);
			}
		}

		public bool DownloadAllowed => SyncIDIsValid();

		public bool UploadAllowed => !_hasAlreadyUploaded;

		public MvxAsyncCommand DownloadCommand { get; }

		public MvxAsyncCommand UploadCommand { get; }

		private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
		private readonly IUserDialogs _userDialogs;
		private readonly IHttpClientService _httpClientService;
		private bool _hasAlreadyUploaded;

		public CrossPlatformSyncViewModel(IAppSettings appSettings, IUserDialogs userDialogs, IHttpClientService httpClientService, IVersionService versionService, IMigrationService migrationService, IMvxNavigationService navigationService) : base(appSettings, versionService, migrationService, navigationService)
		{
			_userDialogs = userDialogs;
			_httpClientService = httpClientService;

			DownloadCommand = new MvxAsyncCommand(OnDownloadCommandExecute);
			UploadCommand = new MvxAsyncCommand(OnUploadCommandExecute);
		}

		private async Task OnDownloadCommandExecute()
		{
			// Ask the user if the Data on the Server really is better than our local data, in case we have some.
			if (CloudSyncKeys.AllProgressKeys.Any(identifier => AppSettings.GetValueForCloudSyncKey(identifier) != "{}"))
			{
				var confirmConfig = new ConfirmConfig
				{
					Title = AppResources.AlertDialog_Title_SecurityQuestion,
					Message = AppResources.CrossPlatformSyncViewModel_OnDownloadCommandExecute_SecurityQuestion,
					OkText = AppResources.AlertDialog_Action_Yes,
					CancelText = AppResources.AlertDialog_Action_No,
				};
				if (!await _userDialogs.ConfirmAsync(confirmConfig))
				{
					return;
				}
			}

			try
			{
				string syncID = null;
				if (SyncIDIsValid())
				{
					syncID = SyncID.Trim();
				}

				var result = await _httpClientService.DownloadProgressDataAsync(syncID);
				// The check is case-sensitive. "ERROR: msg" is shown as "msg".
				if (result.StartsWith("ERROR", StringComparison.Ordinal))
				{
					await _userDialogs.AlertAsync(result.Replace("ERROR:", string.Empty).Trim(), AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
					return;
				}

				SetData(result);
				await _userDialogs.AlertAsync(AppResources.CrossPlatformSyncViewModel_AlertMessage_ProgressRestored, AppResources.AlertDialog_Title_Success, AppResources.AlertDialog_Action_OK);
				CloseCommand.Execute();
			}
			catch (Exception exception)
			{
				_logger.Error(exception);
				_userDialogs.Alert(exception.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
			}
		}

		private async Task OnUploadCommandExecute()
		{
			try
			{
				// Set before the request, so the button disables at once. It is not reset after an
				// error or an exception.
				_hasAlreadyUploaded = true;
				await RaisePropertyChanged(nameof(UploadAllowed));
				string syncID = null;
				if (SyncIDIsValid())
				{
					syncID = SyncID.Trim();
				}

				var result = await _httpClientService.UploadProgressDataAsync(GetData(), syncID);
				if (result.StartsWith("ERROR", StringComparison.Ordinal))
				{
					await _userDialogs.AlertAsync(result.Replace("ERROR:", string.Empty).Trim(), AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
					return;
				}

				// The returned ID goes through the setter, so it is cleaned and grouped before
				// being stored and shown.
				SyncID = result;
				await _userDialogs.AlertAsync(string.Format(AppResources.CrossPlatformSyncViewModel_AlertMessage_KeepTrackOfYourSyncIDInfo, SyncID), AppResources.AlertDialog_Title_Success, AppResources.AlertDialog_Action_OK);
				CloseCommand.Execute();
			}
			catch (Exception exception)
			{
				_logger.Error(exception);
				_userDialogs.Alert(exception.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
			}
		}

		private string CleanUpCode(string code)
		{
			// Take everything that isn't a character or number and remove it.
			var cleanedCode = Regex.Replace(code.ToUpper(), "[^A-Z0-9]+", string.Empty);

			// Now group it into groups of 5 or 4 characters if possible, otherwise 3.
			int numberOfCharactersInSpace = 5;
			// Tries 5, then 4. If neither divides the length, the loop stops at 3 without testing
			// it, and the first group is shorter. E.g. 12 characters give 4-character groups, and
			// 7 characters give "A-BCD-EFG".
			for (; numberOfCharactersInSpace > 3; numberOfCharactersInSpace--)
			{
				if (cleanedCode.Length % numberOfCharactersInSpace == 0)
				{
					break;
				}
			}

			// Dashes are inserted from the back, so positions nearer the front stay valid after
			// each insert.
			int characterPositionFromBack = cleanedCode.Length - numberOfCharactersInSpace;
			while (characterPositionFromBack > 0)
			{
				cleanedCode = cleanedCode.Insert(characterPositionFromBack, "-");
				characterPositionFromBack = characterPositionFromBack - numberOfCharactersInSpace;
			}

			return cleanedCode;
		}

		private bool SyncIDIsValid()
		{
			if (string.IsNullOrEmpty(SyncID))
			{
				return false;
			}

			// The pattern is not anchored, so any run of six or more letters, digits or dashes
			// anywhere in the trimmed ID passes, e.g. "ABC-DE".
			return Regex.IsMatch(SyncID?.Trim(), @"[A-Za-z0-9\-]{6,}");
		}
	}
}
