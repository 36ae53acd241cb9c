/*
 * Shows the runs of one speedrun category: the navigation parameter sets the category, and Prepare
 * starts a load through the speedrun API repository. While loading, IsLoading, ShowMessage and
 * Message drive an info panel whose combined visibility ShowInfo reports. On success each returned
 * entry is wrapped for display and the message is hidden; on failure the exception text stays
 * visible. Selecting an entry opens its video, or a run page built from the game and run IDs, in
 * the system browser. The wrapper formats the placement icon, run time and relative run date.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using NLog;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class SpeedrunLeaderboardViewModel : MvxViewModel<SpeedrunCategory>
    {
        private readonly ISpeedrunApiRepository _speedrunApi;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        private bool _isLoading;
        private bool _showMessage;
        private string _message;
        private SpeedrunCategory _category;
        private SpeedrunEntryWrapperViewModel[] _entries;

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                if (_isLoading == value)
                    return;

                _isLoading = value;
                // ShowInfo is computed with no setter of its own, so both flag setters raise its
                // change notification.
                RaisePropertyChanged(nameof(ShowInfo));
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public bool ShowMessage
        {
            get => _showMessage;
            private set
            {
                if (_showMessage == value)
                    return;

                _showMessage = value;
                RaisePropertyChanged(nameof(ShowInfo));
                RaisePropertyChanged(nameof(ShowMessage));
            }
        }

        /// <summary>
        /// True while loading or while a message, either the loading text or an error, is shown.
        /// </summary>
        public bool ShowInfo => IsLoading || ShowMessage;

        public string Message
        {
            get => _message;
            private set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal))
                    return;

                _message = value;
                RaisePropertyChanged(nameof(Message));
            }
        }

        public SpeedrunCategory Category
        {
            get => _category;
            private set
            {
                if (Equals(_category, value))
                    return;

                _category = value;
                RaisePropertyChanged(nameof(Category));
            }
        }

        public SpeedrunEntryWrapperViewModel[] Entries
        {
            get => _entries;
            private set
            {
                // Equals on arrays compares references, so each load's new array always raises the
                // notification, even if the contents match.
                if (Equals(_entries, value))
                    return;

                _entries = value;
                RaisePropertyChanged(nameof(Entries));
            }
        }

        public MvxAsyncCommand UpdateEntriesCommand { get; }
        public MvxAsyncCommand<SpeedrunEntry> ShowEntryCommand { get; }

        public SpeedrunLeaderboardViewModel(ISpeedrunApiRepository speedrunApi)
        {
            _speedrunApi = speedrunApi;

            UpdateEntriesCommand = new MvxAsyncCommand(OnUpdateEntriesCommandExecute);
            ShowEntryCommand = new MvxAsyncCommand<SpeedrunEntry>(OnShowEntryCommandExecute);
        }

        public override void Prepare(SpeedrunCategory category)
        {
            Category = category;

            // Category is set first because the load reads it; Prepare does not wait for the load
            // to finish.
            UpdateEntriesCommand.ExecuteAsync();
        }

        private async Task OnUpdateEntriesCommandExecute()
        {
            try
            {
                // The loading text is shown before the request so the panel is visible during it.
                IsLoading = true;
                ShowMessage = true;
                Message = AppResources.ProgressDialog_Loading;

                var entries = await _speedrunApi.GetEntriesAsync(Category).ConfigureAwait(false);
                Entries = entries.Select(e => new SpeedrunEntryWrapperViewModel(e)).ToArray();

                // Cleared only after Entries is assigned, so on failure the panel keeps showing
                // the error text set in the catch block.
                ShowMessage = false;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                Message = e.Message;
            }
            finally
            {
                // Runs on both paths, so afterwards ShowInfo depends only on ShowMessage.
                IsLoading = false;
            }
        }

        private async Task OnShowEntryCommandExecute(SpeedrunEntry entry)
        {
            // Falls back to a run page URL when the entry's Video is null or empty.
            var videoUrl = !string.IsNullOrEmpty(entry.Video) ? entry.Video : $"https://www.speedrun.com/{Category.GameID}/run/{entry.ID}";

            // Resource values are cast to Xamarin.Forms.Color and then converted to the
            // System.Drawing.Color that BrowserLaunchOptions uses.
            var browserOptions = new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = (System.Drawing.Color) (Xamarin.Forms.Color) Application.Current.Resources["PrimaryDarkColor"],
                PreferredControlColor = (System.Drawing.Color) (Xamarin.Forms.Color) Application.Current.Resources["DefaultTextColor"],
            };

            await Browser.OpenAsync(videoUrl, browserOptions);
        }
    }

    public class SpeedrunEntryWrapperViewModel
    {
        public string PlacementIcon
        {
            get
            {
                // Place is compared as a string; only "1", "2" and "3" get their own icons.
                switch (Entry.Place)
                {
                    case "1":
                        return "Sponsor_Rank1.png";

                    case "2":
                        return "Sponsor_Rank2.png";

                    case "3":
                        return "Sponsor_Rank3.png";

                    default:
                        return "Sponsor_RankOther.png";
                }
            }
        }

        public Thickness PlacementOffset
        {
            get
            {
                // Every branch of PlacementIcon returns a non-empty name, so this always yields a
                // bottom margin of 10.
                if (string.IsNullOrEmpty(PlacementIcon))
                    return new Thickness(0);

                return new Thickness(0, 0, 0, 10);
            }
        }

        public SpeedrunEntry Entry { get; }

        public string Time
        {
            get
            {
                if (Entry.Time == null)
                    return "Unknown";

                // Uses strictly more than one hour: 1h30m gives "1h 30m 00s", but exactly one hour
                // gives "60m 00s 000ms".
                if (Entry.Time.Value.TotalHours > 1)
                    return $"{Convert.ToInt32(Math.Floor(Entry.Time.Value.TotalHours))}h {Entry.Time.Value.Minutes:D2}m {Entry.Time.Value.Seconds:D2}s";
                else
                    return $"{Convert.ToInt32(Math.Floor(Entry.Time.Value.TotalMinutes))}m {Entry.Time.Value.Seconds:D2}s {Entry.Time.Value.Milliseconds:D3}ms";
            }
        }

        public string Date
        {
            get
            {
                // RunDate is parsed with the current culture and compared against local time.
                var referenceTime = DateTime.Now.Subtract(DateTime.Parse(Entry.RunDate));

                // Convert.ToInt32 rounds rather than truncates, so 1.6 days counts as 2. Integer
                // division then picks the bucket: 800 days gives 2 years ago, 400 days gives one
                // year ago, and 45 days gives one month ago.
                var referenceDays = Convert.ToInt32(referenceTime.TotalDays);
                if (referenceDays / 365 > 1)
                    return string.Format(AppResources.SpeedrunEntryWrapperViewModel_Date_YearsAgo, referenceDays / 365);
                else if (referenceDays / 365 == 1)
                    return AppResources.SpeedrunEntryWrapperViewModel_Date_OneYearAgo;
                else if (referenceDays / 30 > 1)
                    return string.Format(AppResources.SpeedrunEntryWrapperViewModel_Date_MonthsAgo, referenceDays / 30);
                else if (referenceDays / 30 == 1)
                    return AppResources.SpeedrunEntryWrapperViewModel_Date_OneMonthAgo;
                else if (referenceDays > 1)
                    return string.Format(AppResources.SpeedrunEntryWrapperViewModel_Date_DaysAgo, referenceDays);
                else if (referenceDays == 1)
                    return AppResources.SpeedrunEntryWrapperViewModel_Date_OneDayAgo;

                // Reached only when the rounded day count is 0 or less. Hours are rounded too: 0.4
                // days is 9.6 hours and gives 10 hours ago, while under half an hour gives just
                // now.
                var referenceHours = Convert.ToInt32(referenceTime.TotalHours);
                if (referenceHours > 1)
                    return string.Format(AppResources.SpeedrunEntryWrapperViewModel_Date_HoursAgo, referenceHours);
                else if (referenceHours == 1)
                    return AppResources.SpeedrunEntryWrapperViewModel_Date_OneHourAgo;

                return AppResources.SpeedrunEntryWrapperViewModel_Date_JustNow;
            }
        }

        public SpeedrunEntryWrapperViewModel(SpeedrunEntry entry)
        {
            Entry = entry;
        }
    }
}
