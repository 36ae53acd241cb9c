/*
 * Keeps a filterable list of enemy strategies for a tab page. The full set is loaded once from the
 * repository in the background during Initialize. SearchCommand then keeps the strategies whose
 * DoesMatch accepts Filter and publishes them through Strategies. Clearing Filter re-runs the
 * search by itself, while other filter text waits for an explicit SearchCommand.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class EnemyStrategyViewModel : MvxViewModel, ISimpleTitleTabViewModel
    {
        private readonly IProgressDialog _progressDialog;
        private readonly IEnemyStrategyDatabaseRepository _databaseRepository;

        /// <summary>
        /// Holds the full unfiltered set. It stays null until the background load finishes, and any
        /// search before then returns without doing anything.
        /// </summary>
        private EnemyStrategy[] _allStrategies;
        private string _filter;
        private EnemyStrategy[] _strategies;

        public string Filter
        {
            get => _filter;
            set
            {
                if (_filter != value)
                {
                    _filter = value;
                    RaisePropertyChanged(nameof(Filter));

                    // Only an empty or null filter searches here. Typing text leaves Strategies
                    // unchanged until SearchCommand runs, while clearing the box restores the full
                    // list.
                    if (string.IsNullOrEmpty(_filter))
                        SearchCommand.Execute();
                }
            }
        }

        public EnemyStrategy[] Strategies
        {
            get => _strategies;
            private set
            {
                // This is a reference comparison, and each search builds a new array. So every
                // completed search raises PropertyChanged, even when the contents are the same.
                if (Equals(_strategies, value)) return;

                _strategies = value;
                RaisePropertyChanged(nameof(Strategies));
            }
        }

        public MvxCommand SearchCommand { get; }
        public MvxCommand ShowSettingsCommand => null;

        public EnemyStrategyViewModel(IUserDialogs userDialogs, IEnemyStrategyDatabaseRepository databaseRepository)
        {
            _databaseRepository = databaseRepository;
            _progressDialog = userDialogs.Progress(new ProgressDialogConfig
                                                   {
                                                       Title = AppResources.ProgressDialog_Loading,
                                                       IsDeterministic = false,
                                                       AutoShow = false
                                                   });
            SearchCommand = new MvxCommand(OnSearchCommandExecute);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The load is not awaited, so Initialize returns at once. The first search runs on the
            // worker thread when the data arrives.
            _ = Task.Run(async () =>
                         {
                             _allStrategies = (await _databaseRepository.GetAllAsync()).ToArray();
                             SearchCommand.Execute();
                         });
        }

        private void OnSearchCommandExecute()
        {
            if (_allStrategies == null) return;

            try
            {
                // The dialog appears only after the app has loaded. The finally block hides it
                // whether or not filtering throws.
                if (FormsApp.ApplicationLoaded)
                {
                    _progressDialog.Show();
                }

                Strategies = _allStrategies.Where(d => d.DoesMatch(Filter))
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
    }
}
