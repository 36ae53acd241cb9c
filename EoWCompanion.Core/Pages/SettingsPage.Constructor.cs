/*
 * Builds the XAML-defined settings page, then binds the title bar's left button and four settings
 * cells to commands on SettingsViewModel by property name. The bindings resolve against the page's
 * BindingContext when it is set.
 */
using System;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(Position = MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class SettingsPage :MvxContentPage<SettingsViewModel>, IDisposable
    {
        public SettingsPage()
        {
            // Must run first, because it creates the named elements; calling SetBinding before it
            // would hit null fields.
            InitializeComponent();
            // nameof keeps each binding path in step with renamed view model properties, since a
            // wrong path fails silently rather than throwing.
            this.CustomTitle.SetBinding(CustomTitleView.LeftButtonCommandProperty, nameof(SettingsViewModel.OpenSystemSettingsCommand));
            ChangeIconCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ChangeAppIconCommand));
            ActiveModeCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ChangeActiveModeCommand));
            MapLevelSelectorCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ChangeMapLevelSelectorCommand));

            ModeSaveSyncCell.SetBinding(SettingsCommandView.CommandProperty, nameof(SettingsViewModel.ModeSaveSyncCommand));

        }

    }
}
