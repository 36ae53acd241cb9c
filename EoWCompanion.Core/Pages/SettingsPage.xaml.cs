using System;
using System.Linq;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Resources;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class SettingsPage : MvxContentPage<SettingsViewModel>, IDisposable
    {
        public SettingsPage()
        {
            InitializeComponent ();
            // Bindings name view model properties by path and resolve against the page's
            // BindingContext, so the title's left button and each settings cell pick up their
            // commands once the view model is attached.
            this.CustomTitle.SetBinding(CustomTitleView.LeftButtonCommandProperty, nameof(SettingsViewModel.OpenSystemSettingsCommand));
            ChangeIconCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ChangeAppIconCommand));
            ActiveModeCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ChangeActiveModeCommand));
            MapLevelSelectorCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ChangeMapLevelSelectorCommand));
            ModeSaveSyncCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ModeSaveSyncCommand));

            // The cloud sync cell stays visible only when the resolved platform service reports
            // cloud sync support.
            var cloudSyncService = Mvx.IoCProvider.Resolve<ICloudSyncService>();
            if (!cloudSyncService.SupportCloudSync)
                CloudSyncCell.IsVisible = false;

            var coreService = Mvx.IoCProvider.Resolve<ICoreService>();
            // The icon cell stays visible only when the feature is available and at least one of
            // the three alternative icon lists has an entry; otherwise the else branch hides it.
            if (coreService.IsFeatureAvailable(DependencyServices.Feature.ChangeAppIcon) &&
               (Metadata.AlternativeAppIconsFree.Any() || Metadata.AlternativeAppIconsWithUnlockRequirement.Any() || Metadata.AlternativeAppIconsWithSpecificUnlockRequirement.Any()))
            {
            }
            else
                ChangeIconCell.IsVisible = false;

            var maps = Mvx.IoCProvider.Resolve<IMapDatabaseRepository>().GetAll().ToArray();
            // The selector is hidden only when no map has a LevelDown or a LevelUp value; a single
            // map with LevelUp set keeps it visible, and an empty map list hides it.
            if (maps.All(m => string.IsNullOrEmpty(m.LevelDown)))
            {
                if (maps.All(m => string.IsNullOrEmpty(m.LevelUp)))
                {
                    MapLevelSelectorCell.IsVisible = false;
                }
            }

            var modes = Mvx.IoCProvider.Resolve<IModeDatabaseRepository>().GetAll().ToArray();
            // With zero or one mode there is nothing to switch or sync between, so both mode cells
            // are hidden.
            if (modes.Length < 2)
            {
                ActiveModeCell.IsVisible = false;
                ModeSaveSyncCell.IsVisible = false;
            }

            var versionService = Mvx.IoCProvider.Resolve<IVersionService>();
            if (!versionService.CanUseInAppPurchases())
                PurchasesSection.IsVisible = false;
        }

        public void Dispose()
        {
            // The null-conditional call skips disposal when the title view is absent.
            this.CustomTitle?.Dispose();
        }
    }
}
