/*
 * Loads all enemies, then opens one EnemyViewModel tab for normal enemies and one for bosses, each
 * sorted by name, plus a strategy tab only when strategy entries exist, and finally sets the
 * static IsLoaded. Init parses a kind name and looks up an enemy by type from navigation
 * parameters. ShowEntryWhenLoaded polls IsLoaded, switches the current TabbedPage to the tab whose
 * view model has that kind, and asks that view model to show the enemy.
 */
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Repositories;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
  public class EnemyRootViewModel : MvxViewModel
  {
    /// <summary>
    /// Static so that the static ShowEntryWhenLoaded can poll it. It is reset on each construction,
    /// so the tabs of a new instance are waited for.
    /// </summary>
    internal static bool IsLoaded { get; private set; }

    private readonly IMvxNavigationService _navigationService;
    private readonly IEnemyDatabaseRepository _enemyDatabaseRepository;
    private readonly IEnemyStrategyDatabaseRepository _strategyDatabaseRepository;

    private ISimpleTitleTabViewModel _activeTabViewModel;

    public ISimpleTitleTabViewModel ActiveTabViewModel
    {
      get => _activeTabViewModel;
      private set
      {
        if (Equals(_activeTabViewModel, value)) return;

        _activeTabViewModel = value;
        RaisePropertyChanged(nameof(ActiveTabViewModel));
      }
    }

    public EnemyRootViewModel(IMvxNavigationService navigationService, IEnemyDatabaseRepository enemyDatabaseRepository, IEnemyStrategyDatabaseRepository strategyDatabaseRepository)
    {
      IsLoaded = false;
      _navigationService = navigationService;
      _enemyDatabaseRepository = enemyDatabaseRepository;
      _strategyDatabaseRepository = strategyDatabaseRepository;
    }

    public void Init(string kind, string type)
    {
      EnemyKind enemyKind = EnemyKind.Normal;
      Enemy entry = null;

      if (!string.IsNullOrEmpty(kind))
      {
        // Enum.Parse throws for a name that is not an EnemyKind member.
        enemyKind = (EnemyKind)System.Enum.Parse(typeof(EnemyKind), kind);
      }

      if (!string.IsNullOrEmpty(type))
      {
        entry = !string.IsNullOrEmpty(type) ?
            _enemyDatabaseRepository.GetFilteredFirst(e => e.Type == type) :
            null;
      }

      ShowEntryWhenLoaded(enemyKind, entry);
    }

    public override async Task Initialize()
    {
      await base.Initialize();

      var enemies = (await _enemyDatabaseRepository.GetAllAsync()).ToArray();

      // The tab view models are opened in this order: normal, boss, then strategy.
      await Task.Delay(100);
      await _navigationService.Navigate<EnemyViewModel, (EnemyKind, Enemy[])>((EnemyKind.Normal, enemies.Where(e => e.Kind == EnemyKind.Normal).OrderBy(e => e.Name).ToArray()));
      await _navigationService.Navigate<EnemyViewModel, (EnemyKind, Enemy[])>((EnemyKind.Boss, enemies.Where(e => e.Kind == EnemyKind.Boss).OrderBy(e => e.Name).ToArray()));

      if (_strategyDatabaseRepository.GetEntryCount() > 0)
      {
        await _navigationService.Navigate<EnemyStrategyViewModel>();
      }

      IsLoaded = true;
    }

    public void SetCurrentTabViewModel(IMvxViewModel viewModel)
    {
      ActiveTabViewModel = viewModel as ISimpleTitleTabViewModel;
    }

    internal static async Task ShowEntryWhenLoaded(EnemyKind kind, Enemy enemy)
    {
      // Polls every 250 ms, at least once.
      do { await Task.Delay(250); }
      while (!IsLoaded);

      var tabbedPage = FormsApp.GetCurrentActivePage<TabbedPage>();

      if (tabbedPage is { })
      {
        // Defaults to the tab already shown. The loop replaces it with the first child page whose
        // EnemyViewModel has the requested kind.
        Page targetPage = tabbedPage.CurrentPage;
        var targetViewModel = ((MvvmCross.Forms.Views.MvxContentPage)targetPage).ViewModel as EnemyViewModel;
        foreach(var page in tabbedPage.Children.Cast<MvvmCross.Forms.Views.MvxContentPage>())
        {
          if (page?.ViewModel is EnemyViewModel viewModel && viewModel.Kind == kind)
          {
            targetPage = page;
            targetViewModel = viewModel;
            break;
          }
        }
        // The tab switch is posted to the main thread. ShowEntry below is called right away and
        // may run before the switch has happened.
        MainThread.BeginInvokeOnMainThread(() =>
        {
          tabbedPage.CurrentPage = targetPage;
        });

        if (enemy is { })
        {
          targetViewModel?.ShowEntry(enemy);
        }
      }
    }
  }
}
