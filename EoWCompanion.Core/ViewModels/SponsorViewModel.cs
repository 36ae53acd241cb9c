/*
 * Shows one tab of a sponsor ranking. Prepare receives the shared root view model, a title, an
 * icon and a predicate, then subscribes to the root's DataLoaded event. When that event fires,
 * each sponsor with at least one matching data item is copied into an entry that holds only its
 * matching items. Those entries are ranked, given placements and rank icons, and stored as the
 * full list. SearchCommand then filters that full list by name into Sponsors, which is what the
 * view binds to. IsLoading starts true and turns false only once the root data has arrived.
 */
using System;
using System.Linq;
using EoWCompanion.Core.Model.Data;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class SponsorViewModel : MvxViewModel<(SponsorRootViewModel root, string title, string icon, Func<SponsorEntry, bool> sponsorFilter)>, ISimpleTitleTabViewModel
    {
        private SponsorRootViewModel _rootViewModel;
        private Func<SponsorEntry, bool> _sponsorFilter;
        /// <summary>
        /// Ranked, unfiltered list built by OnRootDataLoaded. It is null until then, and stays null
        /// when the root has no sponsors.
        /// </summary>
        private SponsorViewModelEntry[] _allData;

        /// <summary>
        /// Starts true so the view shows a loading state until the root's data arrives.
        /// </summary>
        private bool _isLoading = true;
        
        private string _filter;

        private string _title;
        public string Title
        {
            get => _title;
            private set
            {
                if (String.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string _icon;
        public string Icon
        {
            get => _icon;
            private set
            {
                if (String.Equals(_icon, value, StringComparison.Ordinal))
                {
                    return;
                }

                _icon = value;
                RaisePropertyChanged(() => Icon);
            }
        }

        public override void Prepare((SponsorRootViewModel root, string title, string icon, Func<SponsorEntry, bool> sponsorFilter) parameter)
        {
            _rootViewModel = parameter.root;
            _sponsorFilter = parameter.sponsorFilter;
            
            Title = parameter.title;
            Icon = parameter.icon;

            // OnRootDataLoaded is the only place that fills _allData, so Prepare must run before
            // the root raises DataLoaded. The handler removes itself after its first call.
            _rootViewModel.DataLoaded += OnRootDataLoaded;
        }

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;

                RaisePropertyChanged(() => NoDataAvailableMessageVisibility);
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public bool NoDataAvailableMessageVisibility
        {
            // True only when loading has ended with no root sponsors, the filter is blank and
            // _allData is null. If sponsors exist but none match the predicate, _allData is an
            // empty array and the message stays hidden.
            get => !IsLoading && string.IsNullOrWhiteSpace(Filter) && _allData == null;
        }

        public string Filter
        {
            get => _filter;
            set
            {
                if (_filter != value)
                {
                    _filter = value;
                    
                    RaisePropertyChanged(() => NoDataAvailableMessageVisibility);
                    RaisePropertyChanged(() => Filter);

                    // Only clearing the filter re-runs the search, which restores the full list. A
                    // non-empty filter waits until SearchCommand is executed.
                    if (String.IsNullOrEmpty(_filter))
                    {
                        SearchCommand.Execute();
                    }
                }
            }
        }

        private SponsorViewModelEntry[] _sponsors;
        public SponsorViewModelEntry[] Sponsors
        {
            get => _sponsors; 
            private set
            {
                if (Equals(_sponsors, value))
                {
                    return;
                }

                _sponsors = value;
                RaisePropertyChanged(() => Sponsors);
            }
        }

        public MvxCommand SearchCommand { get; }

        public MvxCommand ShowSettingsCommand => null;

        public SponsorViewModel()
        {
            SearchCommand = new MvxCommand(OnSearchCommandExecute);
        }

        private void OnSearchCommandExecute()
        {
            // Nothing can be searched before OnRootDataLoaded has stored the ranked list.
            if (_allData == null)
            {
                return;
            }

            try
            {
                IsLoading = true;
                // Matches case-insensitively by lowering both sides and looking for a substring,
                // and entries with a null Name never match. For example, filter "ab" keeps "Lab"
                // and "Abacus".
                Sponsors = !String.IsNullOrEmpty(_filter)
                    ? _allData.Where(s => s.Name?.ToLower().Contains(_filter?.ToLower()) ?? false).ToArray()
                    : _allData;
            }
            finally
            {
                // Running this in finally makes IsLoading drop back to false even if filtering
                // throws.
                IsLoading = false;
            }
        }

        private void OnRootDataLoaded(object sender, EventArgs e)
        {
            _rootViewModel.DataLoaded -= OnRootDataLoaded;
            // With a null or empty root list, loading stops while _allData is still null, which
            // lets the no-data message show.
            if (_rootViewModel.Sponsors == null || !_rootViewModel.Sponsors.Any())
            {
                IsLoading = false;
                return;
            }
            
            // Keeps only sponsors with at least one matching item and copies each with just its
            // matching items. The copies are sorted by the inherited Value, highest first, and cut
            // to 999.
            var data = _rootViewModel.Sponsors
                .Where(s => s.Data.Any(_sponsorFilter))
                .Select(sponsor => new SponsorViewModelEntry
                {
                    Name = sponsor.Name,
                    ImageUrl = sponsor.ImageUrl,
                    Data = sponsor.Data.Where(_sponsorFilter).ToArray()
                })
                .OrderByDescending(s => s.Value)
                .Take(999)
                .ToArray();
            
            // Placement is 1-based. Indices 0, 1 and 2 get the rank-1, rank-2 and rank-3 icons,
            // and indices 3 to 9 (placements 4 to 10) get the shared icon. From placement 11 on,
            // Icon stays unset.
            for (var i = 0; i < data.Length; i++)
            {
                if (i == 0)
                {
                    data[i].Icon = "Sponsor_Rank1.png";
                }
                else if (i == 1)
                {
                    data[i].Icon = "Sponsor_Rank2.png";
                }
                else if (i == 2)
                {
                    data[i].Icon = "Sponsor_Rank3.png";
                }
                else if (i < 10)
                {
                    data[i].Icon = "Sponsor_RankOther.png";
                }

                data[i].Placement = i + 1;
            }
            
            _allData = data;
            // Runs the search with the current filter, so Sponsors gets filled and IsLoading turns
            // false.
            SearchCommand.Execute();
        }
    }
}
