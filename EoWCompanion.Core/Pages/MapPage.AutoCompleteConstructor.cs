/*
 * Sets up the page's search box as an autocomplete over the view model's maps, then binds the page
 * to that view model. Each item is projected into a display string, the item itself and a
 * description. Typed text that matches nothing is turned into a new map entry.
 */
using BruTile.MbTiles;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Repository.Interface;
using EoWCompanion.Core.ViewModels;
using FFImageLoading;
using FFImageLoading.Work;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;
using Mapsui.Projection;
using Mapsui.Utilities;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;
using Mapsui.UI.Forms;
using Mapsui;
using SkiaSharp;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
        public MapPage()
        {
            // Must run first, so that EntrySearch from the XAML exists before it is configured.
            InitializeComponent();

            EntrySearch.SetToAutoComplete(ViewModel.Maps, m =>
            {
                // Casting with as means any non-MapEntry item yields null for all three fields
                // rather than throwing.
                var mapEntry = m as MapEntry;
                return new
                {
                    DisplayString = mapEntry?.DisplayName,
                    Text = mapEntry,
                    Description = mapEntry?.Description
                };
            },
            m =>
            {
                // Gives the same shape as the first selector.
                var mapEntry = m as MapEntry;

                return new
                {
                    DisplayString = mapEntry?.DisplayName,
                    Text = mapEntry,
                    Description = mapEntry?.Description
                };
            },
                createMissingEntries: true,
                onMissingAutocompletedItemSubmitted: s =>
                    {
                        // Only DisplayName is set, so typing "Harbor" gives an entry named Harbor
                        // with no description.
                        var item = new MapEntry();
                        item.DisplayName = s;
                        return item;
                    });

            BindingContext = ViewModel;
        }
    }
}
