/*
 * Drives a timed run through the ordered steps of a chosen category. Categories load on
 * initialization, and selecting a run loads that category's steps and wraps them for display. The
 * next-step command moves the active marker along the list and starts or stops a stopwatch. While
 * a run is active, a background worker polls the stopwatch about every 100 ms and writes the
 * formatted time to the active step and the total. Step changes push inverse actions onto an undo
 * stack, and while the stopwatch runs, leaving the page by new or back navigation needs
 * confirmation in a dialog.
 */
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EoWCompanion.Core.ViewModels
{
    public class SpeedrunViewModel : MvxViewModel, IInterceptNavigationViewModel, IDisposable
    {
        #region Fields

        private readonly IUserDialogs _userDialogs;
        private readonly IAppSettings _settings;
        private readonly ICoreService _coreService;
        private readonly IMvxNavigationService _navigationService;
        private readonly ISpeedrunCategoryDatabaseRepository _categoryDatabaseRepository;
        private readonly ISpeedrunStepDatabaseRepository _stepDatabaseRepository;
        /// <summary>
        /// Runs the polling loop in DoWork. Its IsBusy flag also serves as the run-in-progress test
        /// for toggling, undo availability and resuming, and its completion handler switches the
        /// button text to the reset label.
        /// </summary>
        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Source of every displayed time. Pausing stops only this stopwatch, so the worker keeps
        /// polling and shows a frozen time.
        /// </summary>
        private readonly Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Each entry restores the state from before one step change. The undo command pops them
        /// last-in-first-out, and the stack is cleared when a finished run is reset.
        /// </summary>
        private Stack<Action> _undoStack = new Stack<Action>();
        /// <summary>
        /// Holds the request that opened the confirmation dialog so it can be replayed if the user
        /// agrees. It is emptied if the user declines.
        /// </summary>
        private readonly Queue<IMvxNavigateEventArgs> _navigationStackIntercepted = new Queue<IMvxNavigateEventArgs>();
        /// <summary>
        /// Loop condition for the worker. Setting it to false ends DoWork after the current pass,
        /// within about 100 ms, which then raises RunWorkerCompleted.
        /// </summary>
        private bool _runIsActive;
        /// <summary>
        /// Set to true each time the view appears and cleared when the user confirms leaving, so
        /// IsDirty reads false while the confirmed navigation proceeds.
        /// </summary>
        private bool _isDirty = true;
        /// <summary>
        /// Blocks a second dialog while one is open. Requests that arrive in that time are dropped,
        /// not queued.
        /// </summary>
        private bool _isNavigationInterceptionPending;
        private SpeedrunCategory[] _availableCategories;
        private SpeedrunCategory _selectedCategory;
        private bool _speedrunIsSelected;
        private SpeedrunStepWrapperViewModel[] _steps;
        private string _totalTime = DEFAULT_TIME;
        private string _nextStepText = AppResources.SpeedrunViewModel_NextStepText_StartRun;
        private string _playPauseIcon = "Pause.png";
        private string _playPauseText = AppResources.SpeedrunViewModel_PlayPauseText_Pause;

        /// <summary>
        /// Zero elapsed time in the minutes:seconds.tenths form that GetCurrentTimeElapsed
        /// produces. It is also used to clear a step's time on undo or reopen.
        /// </summary>
        internal const string DEFAULT_TIME = "0:00.0";
        #endregion

        #region Properties

        public SpeedrunCategory[] AvailableCategories
        {
            get { return _availableCategories; }
            private set
            {
                // Arrays compare by reference here, so assigning a new array with equal contents
                // still raises the notification.
                if (object.Equals(_availableCategories, value))
                {
                    return;
                }

                _availableCategories = value;
                RaisePropertyChanged(nameof(AvailableCategories));
            }
        }

        public SpeedrunCategory SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                if (object.Equals(_selectedCategory, value))
                {
                    return;
                }

                _selectedCategory = value;
                RaisePropertyChanged(nameof(SelectedCategory));
            }
        }

        public bool SpeedrunIsSelected
        {
            get { return _speedrunIsSelected; }
            private set
            {
                if (_speedrunIsSelected == value)
                {
                    return;
                }

                _speedrunIsSelected = value;
                RaisePropertyChanged(nameof(SpeedrunIsSelected));
            }
        }

        public SpeedrunStepWrapperViewModel[] Steps
        {
            get { return _steps; }
            private set
            {
                if (object.Equals(_steps, value))
                {
                    return;
                }

                _steps = value;
                RaisePropertyChanged(nameof(Steps));
            }
        }

        public string TotalTime
        {
            get { return _totalTime; }
            set
            {
                // Ordinal check that skips the notification when a poll yields the same text, for
                // example while the stopwatch is paused.
                if (string.Equals(_totalTime, value, StringComparison.Ordinal))
                {
                    return;
                }

                _totalTime = value;
                RaisePropertyChanged(nameof(TotalTime));
            }
        }

        public string NextStepText
        {
            get { return _nextStepText; }
            private set
            {
                if (string.Equals(_nextStepText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _nextStepText = value;
                RaisePropertyChanged(nameof(NextStepText));
            }
        }

        public string PlayPauseIcon
        {
            get { return _playPauseIcon; }
            private set
            {
                if (string.Equals(_playPauseIcon, value, StringComparison.Ordinal))
                {
                    return;
                }

                _playPauseIcon = value;
                RaisePropertyChanged(nameof(PlayPauseIcon));
            }
        }

        public string PlayPauseText
        {
            get { return _playPauseText; }
            private set
            {
                if (string.Equals(_playPauseText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _playPauseText = value;
                RaisePropertyChanged(nameof(PlayPauseText));
            }
        }

        /// <summary>
        /// Gets the flag indicating if there are undo steps on the stack.
        /// </summary>
        public bool CanUndo
        {
            // True only when entries exist and the worker is still running, so this reads false
            // once a run has ended, even with entries left.
            get { return _undoStack.Any() && _backgroundWorker.IsBusy; }
        }

        /// <summary>
        /// Gets the flag indicating that any new page navigation may be intercepted.
        /// </summary>
        public bool InterceptNewPageNavigation => true;

        /// <summary>
        /// Gets the flag indicating that any back page navigation may be intercepted.
        /// </summary>
        public bool InterceptBackNavigation => true;

        /// <summary>
        /// Gets the flag indicating if this navigation would result in dirty data state.
        /// </summary>
        public bool IsDirty => _isDirty && _stopwatch.IsRunning;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised with the step to bring into view: the first step after loading, the newly active
        /// step when advancing, or the restored step on undo.
        /// </summary>
        public event ScrollToStepHandler ScrollToStep;

        #endregion

        #region Commands

        public MvxAsyncCommand SelectRunCommand { get; }
        public MvxCommand NextStepCommand { get; }
        public MvxCommand<SpeedrunStepWrapperViewModel> ToggleStepStateCommand { get; }
        public MvxCommand UndoCommand { get; }
        public MvxCommand PlayPauseCommand { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance <see cref="SpeedrunViewModel"/>.
        /// </summary>
        /// <param name="userDialogs">The current <see cref="IUserDialogs"/>.</param>
        /// <param name="settings">The current <see cref="IAppSettings"/>.</param>
        /// <param name="coreService">The current <see cref="ICoreService"/>.</param>
        /// <param name="navigationService">The current <see cref="IMvxNavigationService"/>.</param>
        /// <param name="categoryDatabaseRepository">The current <see cref="ISpeedrunCategoryDatabaseRepository"/>.</param>
        /// <param name="stepDatabaseRepository">The current <see cref="ISpeedrunStepDatabaseRepository"/>.</param>
        public SpeedrunViewModel(
            IUserDialogs userDialogs,
            IAppSettings settings,
            ICoreService coreService,
            IMvxNavigationService navigationService,
            ISpeedrunCategoryDatabaseRepository categoryDatabaseRepository,
            ISpeedrunStepDatabaseRepository stepDatabaseRepository)
        {
            _userDialogs = userDialogs;
            _settings = settings;
            _coreService = coreService;
            _navigationService = navigationService;
            _categoryDatabaseRepository = categoryDatabaseRepository;
            _stepDatabaseRepository = stepDatabaseRepository;

            // Runs on the worker thread. Each pass formats the elapsed time once, so the active
            // step and the total show the same value.
            _backgroundWorker.DoWork += (sender, e) =>
            {
                while (_runIsActive)
                {
                    var elapsedTime = GetCurrentTimeElapsed();
                    var activeStep = Steps.FirstOrDefault(s => s.IsActive);

                    if (activeStep != null)
                    {
                        activeStep.Time = elapsedTime;

                        // The text check keeps the scan below from running again once the label
                        // has switched. For example, with three steps where the first two are done
                        // and the third is active, the label becomes the finalize text.
                        if (NextStepText != AppResources.SpeedrunViewModel_NextStepText_Finalize)
                        {
                            if (Steps.Except(new[] { activeStep }).All(s => s.IsDone))
                            {
                                NextStepText = AppResources.SpeedrunViewModel_NextStepText_Finalize;
                            }
                        }
                    }

                    TotalTime = elapsedTime;

                    // A 100 ms poll matches the tenths-of-a-second resolution of the displayed
                    // time.
                    Thread.Sleep(100);
                }
            };

            // Runs after DoWork exits because _runIsActive was cleared, either by finishing the
            // last step or by confirming back navigation. It refreshes every binding, including
            // CanUndo, which now reads false, then offers a reset.
            _backgroundWorker.RunWorkerCompleted += (sender, e) =>
            {
                RaiseAllPropertiesChanged();
                NextStepText = AppResources.SpeedrunViewModel_NextStepText_ResetRun;
            };

            SelectRunCommand = new MvxAsyncCommand(OnSelectRunCommandExecute);
            NextStepCommand = new MvxCommand(OnNextStepCommandExecute);
            ToggleStepStateCommand = new MvxCommand<SpeedrunStepWrapperViewModel>(OnToggleStepStateCommandExecute);
            // Enablement here checks only the stack, while CanUndo also requires the worker to be
            // running.
            UndoCommand = new MvxCommand(OnUndoCommandExecute, () => _undoStack.Any());
            PlayPauseCommand = new MvxCommand(OnPlayPauseCommandExecute);
        }

        #endregion

        #region Methods

        public override async Task Initialize()
        {
            await base.Initialize();

            // Because of ConfigureAwait(false), the property assignments below may run on a thread
            // other than the caller's.
            var categories = await _categoryDatabaseRepository.GetAllAsync().ConfigureAwait(false);
            AvailableCategories = categories.ToArray();
            // Preselects the first category, or null when the repository returns none.
            SelectedCategory = AvailableCategories.FirstOrDefault();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (SpeedrunIsSelected)
            {
                // Keeps the screen on while a run is on display. On disappearing, the user's
                // KeepScreenActive setting is applied again.
                _coreService.DisableSleepmode(true);
            }

            // Re-arms the guard after a confirmed navigation cleared it and the page is shown
            // again.
            _isDirty = true;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            _coreService.DisableSleepmode(_settings.KeepScreenActive);
        }

        public void ShouldNavigateNewPage(IMvxNavigateEventArgs args)
        {
            // Asks only while the stopwatch runs and no dialog is open; in every other case the
            // method does nothing.
            if (IsDirty && !_isNavigationInterceptionPending)
            {
                _navigationStackIntercepted.Enqueue(args);
                _isNavigationInterceptionPending = true;

                _userDialogs.Confirm(new ConfirmConfig()
                {
                    Title = AppResources.AlertDialog_Title_SecurityQuestion,
                    Message = AppResources.SpeedrunViewModel_ShouldNavigateNewPage_WarningMessage,
                    OkText = AppResources.AlertDialog_Action_Yes,
                    CancelText = AppResources.AlertDialog_Action_No,
                    OnAction = (result) =>
                    {
                        _isNavigationInterceptionPending = false;

                        if (result)
                        {
                            // Cleared before replaying, so if the replayed request is checked here
                            // again, IsDirty is false and no second dialog opens.
                            _isDirty = false;

                            // Replays the queue in order. Because of the pending flag, a dialog
                            // has at most one request queued.
                            while (_navigationStackIntercepted.Any())
                            {
                                _navigationService.Navigate(_navigationStackIntercepted.Dequeue().ViewModel);
                            }
                        }
                        else
                        {
                            _navigationStackIntercepted.Clear();
                        }
                    }
                });
            }
        }

        public void ShouldNavigateBack()
        {
            if (IsDirty && !_isNavigationInterceptionPending)
            {
                _isNavigationInterceptionPending = true;

                _userDialogs.Confirm(new ConfirmConfig()
                {
                    Title = AppResources.AlertDialog_Title_SecurityQuestion,
                    Message = AppResources.SpeedrunViewModel_ShouldNavigateBack_WarningMessage,
                    OkText = AppResources.AlertDialog_Action_Yes,
                    CancelText = AppResources.AlertDialog_Action_No,
                    OnAction = (result) =>
                    {
                        _isNavigationInterceptionPending = false;

                        if (result)
                        {
                            _isDirty = false;
                            // Stops the worker loop as the page closes.
                            _runIsActive = false;
                            _navigationService.Close(this);
                        }
                    }
                });
            }
        }

        private async Task OnSelectRunCommandExecute()
        {
            // Set before the await so the run view appears while the steps load.
            SpeedrunIsSelected = true;
            var steps = await _stepDatabaseRepository.GetAllAsync().ConfigureAwait(false);
            // Keeps the steps of the selected category, sorted by Order, each wrapped for display.
            // SelectedCategory is read for every step, so it must be set by this point.
            Steps = steps.Where(s => s.CategoryKey == SelectedCategory.Key).OrderBy(s => s.Order).Select(s => new SpeedrunStepWrapperViewModel(s)).ToArray();
            if (Steps.Any())
            {
                ScrollToStep?.Invoke(this, Steps.First());
            }
        }

        private void OnNextStepCommandExecute()
        {
            // Every step done means a finished run, or an empty list, since All is true for no
            // elements. The run then resets: steps reload through SelectRunCommand without
            // awaiting, undo history and displays reset, and execution continues into the
            // advancing logic below.
            if (Steps.All(s => s.IsDone))
            {
                SelectRunCommand.ExecuteAsync();
                _undoStack.Clear();
                TotalTime = DEFAULT_TIME;
                NextStepText = AppResources.SpeedrunViewModel_NextStepText_StartRun;
                PlayPauseIcon = "Pause.png";
                PlayPauseText = AppResources.SpeedrunViewModel_PlayPauseText_Pause;

                RaiseAllPropertiesChanged();
            }

            // Both are found before any change. The next step is the first one in list order that
            // is neither active nor done, so for A done, B active, C and D open, this picks B and
            // C.
            var activeStep = Steps.FirstOrDefault(s => s.IsActive);
            var nextStep = Steps.FirstOrDefault(s => s.IsActive == false && s.IsDone == false);

            if (activeStep != null)
            {
                activeStep.IsActive = false;
                activeStep.IsDone = true;
            }

            if (nextStep != null)
            {
                nextStep.IsActive = true;
                ScrollToStep?.Invoke(this, nextStep);
            }

            // Undo is recorded only for a hand-over between two steps. The first advance (no
            // active step) and the last one (no next step) push nothing.
            if (activeStep != null && nextStep != null)
            {
                PushToUndoStack(() =>
                {
                    nextStep.IsActive = false;
                    // Clears the next step's time, which the worker has been writing since the
                    // hand-over.
                    nextStep.Time = DEFAULT_TIME;
                    activeStep.IsActive = true;
                    activeStep.IsDone = false;
                    ScrollToStep?.Invoke(this, activeStep);
                });
            }

            // The first advance resets and starts the stopwatch and launches the worker. Advancing
            // past the last step stops the stopwatch and clears the loop flag, so the worker ends
            // and its completion handler sets the reset text.
            if (!_backgroundWorker.IsBusy && nextStep != null)
            {
                _stopwatch.Reset();
                _runIsActive = true;
                _stopwatch.Start();
                _backgroundWorker.RunWorkerAsync();
                NextStepText = AppResources.SpeedrunViewModel_NextStepText_NextStep;
            } 
            else if (_backgroundWorker.IsBusy && nextStep == null)
            {
                _stopwatch.Stop();
                _runIsActive = false;
            }
        }

        private void OnToggleStepStateCommandExecute(SpeedrunStepWrapperViewModel step)
        {
            // Steps can be toggled by hand only while the worker runs.
            if (!_backgroundWorker.IsBusy)
            {
                return;
            }

            // Marking an open step done stamps it with the current elapsed time. If no step is
            // active afterwards, for example because the toggled step was the active one, the next
            // open step is activated and the undo reverses that hand-over. Otherwise the undo only
            // reopens the toggled step.
            if (!step.IsDone)
            {
                step.IsActive = false;
                step.IsDone = true;
                step.Time = GetCurrentTimeElapsed();

                if (Steps.All(s => !s.IsActive))
                {
                    var nextStep = Steps.FirstOrDefault(s => s.IsActive == false && s.IsDone == false);
                    
                    if (nextStep != null)
                    {
                        nextStep.IsActive = true;
                        ScrollToStep?.Invoke(this, nextStep);
                    }

                    // When no open step remains, nothing is pushed, so completing the final step
                    // this way cannot be undone.
                    if (nextStep != null)
                    {
                        PushToUndoStack(() =>
                        {
                            nextStep.IsActive = false;
                            nextStep.Time = DEFAULT_TIME;
                            step.IsActive = true;
                            step.IsDone = false;
                            ScrollToStep?.Invoke(this, step);
                        });
                    }
                }
                else
                {
                    PushToUndoStack(() =>
                    {
                        step.IsDone = false;
                        step.Time = DEFAULT_TIME;
                    });
                }
            } 
            else
            {
                // Saves the recorded time before reopening, so undo can restore both the done flag
                // and the time.
                var currentTime = step.Time;
                PushToUndoStack(() =>
                {
                    step.IsDone = true;
                    step.Time = currentTime;
                });
                step.IsDone = false;
                step.Time = DEFAULT_TIME;
            }
        }

        private void OnUndoCommandExecute()
        {
            if (_undoStack.Any())
            {
                // Runs the most recent inverse action. These actions restore step flags, times and
                // scroll position, but not the stopwatch.
                _undoStack.Pop().Invoke();
            }

            // Raised even when nothing was popped, so bindings re-read CanUndo.
            RaisePropertyChanged(nameof(CanUndo));
        }

        private void OnPlayPauseCommandExecute()
        {
            // Pausing stops only the stopwatch; the worker keeps running and the run stays active.
            if (_stopwatch.IsRunning)
            {
                _stopwatch.Stop();
                PlayPauseIcon = "Play.png";
                PlayPauseText = AppResources.SpeedrunViewModel_PlayPauseText_Continue;
                return;
            }

            // Resuming needs a running worker. Before the first step or after the run ends,
            // pressing this does nothing.
            if (_backgroundWorker.IsBusy)
            {
                _stopwatch.Start();
                PlayPauseIcon = "Pause.png";
                PlayPauseText = AppResources.SpeedrunViewModel_PlayPauseText_Pause;
            }
        }

        private void PushToUndoStack(Action action)
        {
            _undoStack.Push(action);
            RaisePropertyChanged(nameof(CanUndo));
        }

        /// <summary>
        /// Formats the stopwatch time with one digit of tenths, using days or hours only when the
        /// time exceeds one of them.
        /// </summary>
        private string GetCurrentTimeElapsed()
        {
            var elapsedTime = _stopwatch.Elapsed;
            var totalDays = elapsedTime.TotalDays;
            // Truncates to tenths by taking the first digit of the zero-padded milliseconds: 87 ms
            // gives "087" and then "0", and 950 ms gives "9".
            var millisecondsAsDigit = $"{elapsedTime.Milliseconds:D3}".Substring(0, 1);
            string elapsedDisplay;

            // The tests are strictly greater: 1 d 2 h 3 min 4.5 s gives "1.02:03:04.5", 1 h 5 min
            // 3.42 s gives "1:05:03.4", and 59 min 7.25 s gives "59:07.2". Exactly one hour falls
            // through to "60:00.0".
            if (totalDays > 1)
            {
                elapsedDisplay = $"{(int)elapsedTime.TotalDays}.{elapsedTime.Hours:D2}:{elapsedTime.Minutes:D2}:{elapsedTime.Seconds:D2}.{millisecondsAsDigit}";
            }
            else if (elapsedTime.TotalHours > 1)
            {
                elapsedDisplay = $"{(int)elapsedTime.TotalHours}:{elapsedTime.Minutes:D2}:{elapsedTime.Seconds:D2}.{millisecondsAsDigit}";
            }
            else
            {
                elapsedDisplay = $"{(int)elapsedTime.TotalMinutes}:{elapsedTime.Seconds:D2}.{millisecondsAsDigit}";
            }

            return elapsedDisplay;
        }

        #endregion


        #region IDisposable Support

        public void Dispose()
        {
            // Only the worker is released here.
            _backgroundWorker?.Dispose();
        }

        #endregion
    }
}
