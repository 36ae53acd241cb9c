/*
 * Defines the map page, bound to its view model and shown as a navigation-wrapped detail page in a
 * master-detail layout; its constructor only loads the compiled XAML.
 */
using DLToolkit.Forms.Controls;
using EoWCompanion.Core.Model;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EoWCompanion.Core.Service;
using MvvmCross;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
        public MapPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
