/*
 * Lets the user copy, move or swap one game mode's saved progress onto another, all inside the
 * JSON string held in the app settings' Progress value. Initialize loads the modes from the
 * repository and preselects the active mode as source and another mode as target. Each command
 * first asks for a yes/no confirmation. On yes it deserializes the whole progress map, rewrites
 * the entries for the two mode keys, serializes it back and closes the view. The settings view
 * model passed to Prepare is used only by CloseCommand, to make that screen rebind when the user
 * leaves.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;

namespace EoWCompanion.Core.ViewModels
{
	/// <summary>
	/// Navigated to with the calling SettingsViewModel as its parameter, which MvvmCross hands to
	/// Prepare before Initialize runs.
	/// </summary>
	public class ModeSaveSyncViewModel : MvxViewModel<SettingsViewModel>
	{
		private readonly IAppSettings _settings;
		private readonly IUserDialogs _userDialogs;
		private readonly IMvxNavigationService _navigationService;
		private readonly IModeDatabaseRepository _databaseRepository;

		private SettingsViewModel _settingsViewModel;
		private Mode[] _allModes;
		private Mode _sourceMode;
		private Mode _targetMode;

		public Mode[] AllModes
		{
			get => _allModes;
			private set
			{
				if (Equals(_allModes, value))
					return;

				_allModes = value;
				RaisePropertyChanged(() => AllModes);
			}
		}
		public Mode SourceMode
		{
			get => _sourceMode;
			set
			{
				if (Equals(_sourceMode, value))
					return;

				_sourceMode = value;
				RaisePropertyChanged(() => SourceMode);
			}
		}
		public Mode TargetMode
		{
			get => _targetMode;
			set
			{
				if (Equals(_targetMode, value))
					return;

				_targetMode = value;
				RaisePropertyChanged(() => TargetMode);
			}
		}


		public MvxCommand CopySaveDataCommand { get; }
		public MvxCommand MoveSaveDataCommand { get; }
		public MvxCommand SwapSaveDataCommand { get; }
		public MvxCommand CloseCommand { get; }


		public ModeSaveSyncViewModel(IAppSettings settings, IUserDialogs userDialogs, IMvxNavigationService navigationService,
			IModeDatabaseRepository databaseRepository)
		{
			_settings = settings;
			_userDialogs = userDialogs;
			_navigationService = navigationService;
			_databaseRepository = databaseRepository;

			CopySaveDataCommand = new MvxCommand(OnCopySaveDataCommandExecute);
			MoveSaveDataCommand = new MvxCommand(OnMoveSaveDataCommandExecute);
			SwapSaveDataCommand = new MvxCommand(OnSwapSaveDataCommandExecute);
			// Makes the settings screen re-read all its bound properties before closing; this
			// needs Prepare to have run so that _settingsViewModel is set.
			CloseCommand = new MvxCommand(() =>
			{
				_settingsViewModel.RaiseAllPropertiesChanged();
				navigationService.Close(this);
			});
		}

		public override void Prepare(SettingsViewModel parameter)
		{
			_settingsViewModel = parameter;
		}
		public override async Task Initialize()
		{
			await base.Initialize();

			var modes = await _databaseRepository.GetAllAsync()
				.ConfigureAwait(false);

			AllModes = modes.ToArray();
			// The source defaults to the mode whose Key equals the active mode, and the target to
			// the first mode with any other key. Either is null when no such mode exists; for
			// example, a list holding only the active mode leaves TargetMode null.
			SourceMode = AllModes.FirstOrDefault(m => m.Key == _settings.ActiveMode);
			TargetMode = AllModes.FirstOrDefault(m => m.Key != _settings.ActiveMode);
		}

		/// <summary>
		/// Copy: once confirmed, the target key ends up with the source's slot map, and the source
		/// keeps its own data.
		/// </summary>
		private void OnCopySaveDataCommandExecute()
		{
			// All three commands use this confirmation text, formatted with the target name as
			// argument 0 and the source name as argument 1.
			var config = new ConfirmConfig
			{
				Title = AppResources.AlertDialog_Title_SecurityQuestion,
				Message = string.Format(AppResources.ModeSaveSyncViewModel_SecurityQuestion_Message, TargetMode.Name, SourceMode.Name),
				OkText = AppResources.AlertDialog_Action_Yes,
				CancelText = AppResources.AlertDialog_Action_No,
				OnAction = result =>
				{
					// Choosing No ends here, so the settings stay untouched and the view stays
					// open.
					if (result == false)
						return;

					// Progress maps each mode key to save-slot numbers, and each slot maps string
					// keys to bool flags. The map is read fresh from settings on every
					// confirmation.
					var allSaveData = JsonConvert.DeserializeObject<System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<string, bool>>>>(_settings.Progress);
					var sourceModeKey = SourceMode.Key;
					var targetModeKey = TargetMode.Key;

					// If the source has data, its slot map is stored under the target key,
					// replacing or adding it. If the source has none, the target is reset to a map
					// holding only the active save slot with no flags. A null result from
					// deserializing skips every branch.
					if (allSaveData != null && allSaveData.ContainsKey(sourceModeKey))
					{
						if (allSaveData.ContainsKey(targetModeKey))
							allSaveData[targetModeKey] = allSaveData[sourceModeKey];
						else
							allSaveData.Add(targetModeKey, allSaveData[sourceModeKey]);
					}
					else if (allSaveData != null && allSaveData.ContainsKey(targetModeKey))
						allSaveData[targetModeKey] = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
						{
							{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
						};
					else if (allSaveData != null)
						allSaveData.Add(targetModeKey, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
						{
							{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
						});

					// BooleanJsonConverter controls how the flags are written, and the result is
					// stored through SetProgress under the Progress property's name.
					var json = JsonConvert.SerializeObject(allSaveData, new BooleanJsonConverter());
					_settings.SetProgress(nameof(Model.Settings.IAppSettings.Progress), json);

					// Closes through the navigation service directly, so unlike CloseCommand this
					// path does not ask the settings view model to raise its property changes.
					_navigationService.Close(this);
				}
			};

			_userDialogs.Confirm(config);
		}
		private void OnMoveSaveDataCommandExecute()
		{
			var config = new ConfirmConfig
			{
				Title = AppResources.AlertDialog_Title_SecurityQuestion,
				Message = string.Format(AppResources.ModeSaveSyncViewModel_SecurityQuestion_Message, TargetMode.Name, SourceMode.Name),
				OkText = AppResources.AlertDialog_Action_Yes,
				CancelText = AppResources.AlertDialog_Action_No,
				OnAction = result =>
				{
					if (result == false)
						return;

					var allSaveData = JsonConvert.DeserializeObject<System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<string, bool>>>>(_settings.Progress);
					var sourceModeKey = SourceMode.Key;
					var targetModeKey = TargetMode.Key;

					if (allSaveData != null && allSaveData.ContainsKey(sourceModeKey))
					{
						if (allSaveData.ContainsKey(targetModeKey))
							allSaveData[targetModeKey] = allSaveData[sourceModeKey];
						else
							allSaveData.Add(targetModeKey, allSaveData[sourceModeKey]);

						// Skipped when both keys are equal, so moving a mode onto itself keeps its
						// data. Otherwise the source gets a fresh map with only the active slot
						// and no flags.
						if (sourceModeKey != targetModeKey)
							allSaveData[sourceModeKey] = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
							{
								{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
							};
					}
					else
					{
						// The source has no entry: the target is reset to an empty active-slot
						// map. For distinct keys, the source key is added with its own empty map;
						// Add cannot collide because the outer test showed the source key is
						// absent.
						if (allSaveData != null && allSaveData.ContainsKey(targetModeKey))
							allSaveData[targetModeKey] = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
							{
								{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
							};
						else if (allSaveData != null)
							allSaveData.Add(targetModeKey, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
							{
								{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
							});

						if (sourceModeKey != targetModeKey)
							allSaveData?.Add(sourceModeKey, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
							{
								{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
							});
					}

					var json = JsonConvert.SerializeObject(allSaveData, new BooleanJsonConverter());
					_settings.SetProgress(nameof(Model.Settings.IAppSettings.Progress), json);

					_navigationService.Close(this);
				}
			};

			_userDialogs.Confirm(config);
		}
		/// <summary>
		/// Swap exchanges the slot maps under the two keys. Example: with A = {1: {x: true}} and B
		/// = {2: {}}, swapping source A with target B yields A = {2: {}} and B = {1: {x: true}}.
		/// </summary>
		private void OnSwapSaveDataCommandExecute()
		{
			var config = new ConfirmConfig
			{
				Title = AppResources.AlertDialog_Title_SecurityQuestion,
				Message = string.Format(AppResources.ModeSaveSyncViewModel_SecurityQuestion_Message, TargetMode.Name, SourceMode.Name),
				OkText = AppResources.AlertDialog_Action_Yes,
				CancelText = AppResources.AlertDialog_Action_No,
				OnAction = result =>
				{
					if (result == false)
						return;

					var allSaveData = JsonConvert.DeserializeObject<System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<string, bool>>>>(_settings.Progress);
					var sourceModeKey = SourceMode.Key;
					var targetModeKey = TargetMode.Key;
					// Holds the target's previous data to hand to the source. It starts as an
					// empty active-slot map, which is used when the target has no entry yet.
					System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<string, bool>> sourceData = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
					{
						{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
					};

					// Read before the target key is overwritten below. The local keeps referring
					// to the old map even after the dictionary entry is replaced.
					if (allSaveData != null && allSaveData.ContainsKey(targetModeKey))
						sourceData = allSaveData[targetModeKey];

					if (allSaveData != null && allSaveData.ContainsKey(sourceModeKey))
					{
						if (allSaveData.ContainsKey(targetModeKey))
							allSaveData[targetModeKey] = allSaveData[sourceModeKey];
						else
							allSaveData.Add(targetModeKey, allSaveData[sourceModeKey]);

						// When the keys are equal, this writes back the same map that was just
						// read, so swapping a mode with itself changes nothing.
						allSaveData[sourceModeKey] = sourceData;
					}
					else
					{
						if (allSaveData != null && allSaveData.ContainsKey(targetModeKey))
							allSaveData[targetModeKey] = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
							{
								{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
							};
						else if (allSaveData != null)
							allSaveData.Add(targetModeKey, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<string, bool>>
							{
								{_settings.ActiveSaveSlot, new System.Collections.Generic.Dictionary<string, bool>()}
							});

						// The source had no entry, so it receives the target's former data,
						// captured before the reset above, while the target is left empty.
						if (sourceModeKey != targetModeKey)
							allSaveData?.Add(sourceModeKey, sourceData);
					}

					var json = JsonConvert.SerializeObject(allSaveData, new BooleanJsonConverter());
					_settings.SetProgress(nameof(Model.Settings.IAppSettings.Progress), json);

					_navigationService.Close(this);
				}
			};

			_userDialogs.Confirm(config);
		}
	}
}
