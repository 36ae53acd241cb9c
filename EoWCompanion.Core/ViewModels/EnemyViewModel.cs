/*
 * Presents one kind of enemy as a filterable, grouped list. Prepare receives the kind and its
 * enemies from navigation, stores the full array and sets Kind, Title and Icon from the kind's
 * name. Initialize then runs SearchCommand once to fill Data. Each search filters the stored array
 * with DoesMatch, groups it by Category into EnemyGroup instances and sorts the groups by
 * CategoryOrder. ShowEntry lets callers ask the view to scroll to an enemy through the
 * ScrollToEnemy event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class EnemyViewModel : MvxViewModel<(EnemyKind Kind, Enemy[] Data)>, ISimpleTitleTabViewModel
    {
        private readonly IProgressDialog _progressDialog;

        /// <summary>
        /// Holds the unfiltered enemies from Prepare. Searches and ShowEntry both read this array,
        /// so Prepare must have run before either is used.
        /// </summary>
        private Enemy[] _allData;
        private string _filter;
        private EnemyKind _kind;
        private string _title;
        private string _icon;
        private EnemyGroup[] _data;

        public event ScrollToEnemyHandler ScrollToEnemy;

        public EnemyKind Kind
        {
            get => _kind;
            private set
            {
                if (_kind == value) return;

                _kind = value;
                RaisePropertyChanged(nameof(Kind));
            }
        }

        public string Filter
        {
            get => _filter;
            set
            {
                if (_filter != value)
                {
                    _filter = value;
                    RaisePropertyChanged(nameof(Filter));

                    // Only clearing the filter searches on its own. Any other text waits for an
                    // explicit SearchCommand, and clearing brings back every enemy.
                    if (string.IsNullOrEmpty(_filter))
                        SearchCommand.Execute();
                }
            }
        }

        public string Title
        {
            get => _title;
            private set
            {
                if (string.Equals(_title, value, System.StringComparison.Ordinal)) return;

                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public string Icon
        {
            get => _icon;
            private set
            {
                if (string.Equals(_icon, value, System.StringComparison.Ordinal)) return;

                _icon = value;
                RaisePropertyChanged(nameof(Icon));
            }
        }

        public EnemyGroup[] Data
        {
            get => _data;
            private set
            {
                if (Equals(_data, value)) return;

                _data = value;
                RaisePropertyChanged(nameof(Data));
            }
        }

        public MvxCommand SearchCommand { get; }
        public MvxCommand ShowSettingsCommand => null;

        public EnemyViewModel(IUserDialogs userDialogs)
        {
            _progressDialog = userDialogs.Progress(new ProgressDialogConfig
                                                   {
                                                       Title = AppResources.ProgressDialog_Loading,
                                                       IsDeterministic = false,
                                                       AutoShow = false
                                                   });

            SearchCommand = new MvxCommand(OnSearchCommandExecute);
        }

        public override void Prepare((EnemyKind Kind, Enemy[] Data) parameter)
        {
            _allData = parameter.Data;
            Kind = parameter.Kind;

            // ResourceManager.GetString returns null when no resource exists for this kind, and
            // Title then stays null.
            Title = AppResources.ResourceManager.GetString($"EnemyPage_{parameter.Kind}_Title");
            Icon  = $"Tab_{parameter.Kind}.png";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            SearchCommand.Execute();
        }

        public void ShowEntry(Enemy entry)
        {
            // The entry is looked up by Key in the full, unfiltered array. So an enemy hidden by
            // the current filter still raises ScrollToEnemy, and the handler receives the stored
            // instance rather than the one passed in.
            var item = _allData.FirstOrDefault(d => d.Key == entry.Key);
            if (item != null)
            {
                ScrollToEnemy?.Invoke(this, item);
            }
        }

        private void OnSearchCommandExecute()
        {
            try
            {
                if (FormsApp.ApplicationLoaded)
                {
                    _progressDialog.Show();
                }

                // Groups come out in the order their categories first appear, then are sorted by
                // CategoryOrder. When nothing matches the result is an empty array, which still
                // replaces Data.
                Data = GroupData(_allData.Where(d => d.DoesMatch(Filter)))
                       .OrderBy(e => e.CategoryOrder)
                       .ToArray();
            }
            finally
            {
                if (_progressDialog.IsShowing)
                {
                    _progressDialog.Hide();
                }
            }
        }

        private IEnumerable<EnemyGroup> GroupData(IEnumerable<Enemy> data)
        {
            // GroupBy keeps the enemies of each category in their input order. Because this method
            // is an iterator, nothing runs until the caller enumerates it.
            var groups = data.GroupBy(e => e.Category);

            foreach (var i in groups)
            {
                var group = new EnemyGroup();
                foreach (var enemy in i)
                {
                    group.Add(enemy);
                }

                yield return group;
            }
        }
    }
}
