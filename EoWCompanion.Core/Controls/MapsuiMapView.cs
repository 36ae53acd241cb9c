/*
 * Wraps Mapsui's MapControl as a Forms view driven by bindable properties. Setting MapCoreSetup
 * replaces the whole map with one holding the MBTiles tile layer, then rebuilds the entry layers
 * and moves to the home view. Any change of entries, markers, labels or lines rebuilds all memory
 * layers on the main thread. Taps do nothing until RegisterEvents attaches the handler; a single
 * tap then yields the tapped entries for MapEntryTappedCommand and, when a user marker type is
 * pending, a new entry for UpdateUserMarkerCommand. Each viewport change writes MapPosition and,
 * when tiles are loaded, raises ZoomChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using BruTile.MbTiles;
using EoWCompanion.Core.Model;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;
using Mapsui.UI.Forms;
using MvvmCross;
using Xamarin.Forms;
using Point = Mapsui.Geometries.Point;
using TappedEventArgs = Mapsui.UI.Forms.TappedEventArgs;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// The map of the map page, on Mapsui: the tiles of the map's MBTiles file, the lines, a layer of entries for each marker type and
    /// each label type (shown between the type's resolutions), and the view on them. A tap reports the entries tapped, or places the
    /// user marker about to be placed; the view reports its position and its zoom (0 to 100 %).
    /// </summary>
    public class MapsuiMapView : MapControl, IDisposable
    {
        // How far from a tap (in pixels) an entry counts as tapped.
        private const double TapMargin = 24;
        // The map zooms two levels past its finest tiles.
        private const double ZoomPastTiles = 4;
        /// <summary>
        /// Name of the memory layer for lines; UpdateLayers removes it with all other memory layers
        /// before adding it again.
        /// </summary>
        private const string LinesLayer = "lines";

        public static readonly BindableProperty MapCoreSetupProperty = BindableProperty.Create(nameof(MapCoreSetup), typeof(MapCoreSetup), typeof(MapsuiMapView),
            propertyChanged: (b, o, n) => ((MapsuiMapView)b).OnMapCoreSetupChanged());
        public static readonly BindableProperty MapEntriesProperty = BindableProperty.Create(nameof(MapEntries), typeof(MapEntry[]), typeof(MapsuiMapView),
            propertyChanged: (b, o, n) => ((MapsuiMapView)b).UpdateLayers());
        public static readonly BindableProperty MapMarkersProperty = BindableProperty.Create(nameof(MapMarkers), typeof(MapMarker[]), typeof(MapsuiMapView),
            propertyChanged: (b, o, n) => ((MapsuiMapView)b).UpdateLayers());
        public static readonly BindableProperty MapLabelsProperty = BindableProperty.Create(nameof(MapLabels), typeof(MapLabel[]), typeof(MapsuiMapView),
            propertyChanged: (b, o, n) => ((MapsuiMapView)b).UpdateLayers());
        public static readonly BindableProperty MapLinesProperty = BindableProperty.Create(nameof(MapLines), typeof(MapLine[]), typeof(MapsuiMapView),
            propertyChanged: (b, o, n) => ((MapsuiMapView)b).UpdateLayers());
        /// <summary>
        /// None, the default, makes taps place nothing.
        /// </summary>
        public static readonly BindableProperty UserMarkerTypeToPlaceProperty = BindableProperty.Create(nameof(UserMarkerTypeToPlace), typeof(UserMarkerType), typeof(MapsuiMapView), UserMarkerType.None);
        /// <summary>
        /// With OneWayToSource the view only writes its position to the bound source; setting a
        /// value on this property does not move the map.
        /// </summary>
        public static readonly BindableProperty MapPositionProperty = BindableProperty.Create(nameof(MapPosition), typeof(MapSettings.Position), typeof(MapsuiMapView), null, BindingMode.OneWayToSource);
        public static readonly BindableProperty MapEntryTappedCommandProperty = BindableProperty.Create(nameof(MapEntryTappedCommand), typeof(ICommand), typeof(MapsuiMapView));
        public static readonly BindableProperty UpdateUserMarkerCommandProperty = BindableProperty.Create(nameof(UpdateUserMarkerCommand), typeof(ICommand), typeof(MapsuiMapView));

        private MapInteraction _mapInteraction;
        /// <summary>
        /// Both flags are read only in OnSingleTap, which is attached only after RegisterEvents has
        /// set them.
        /// </summary>
        private MapInteraction _addUserMarkerAction;

        public MapsuiMapView()
        {
            ViewportChanged += OnViewportChanged;
        }

        public MapCoreSetup MapCoreSetup { get => (MapCoreSetup)GetValue(MapCoreSetupProperty); set => SetValue(MapCoreSetupProperty, value); }
        public MapEntry[] MapEntries { get => (MapEntry[])GetValue(MapEntriesProperty); set => SetValue(MapEntriesProperty, value); }
        public MapMarker[] MapMarkers { get => (MapMarker[])GetValue(MapMarkersProperty); set => SetValue(MapMarkersProperty, value); }
        public MapLabel[] MapLabels { get => (MapLabel[])GetValue(MapLabelsProperty); set => SetValue(MapLabelsProperty, value); }
        public MapLine[] MapLines { get => (MapLine[])GetValue(MapLinesProperty); set => SetValue(MapLinesProperty, value); }
        public UserMarkerType UserMarkerTypeToPlace { get => (UserMarkerType)GetValue(UserMarkerTypeToPlaceProperty); set => SetValue(UserMarkerTypeToPlaceProperty, value); }
        public MapSettings.Position MapPosition { get => (MapSettings.Position)GetValue(MapPositionProperty); set => SetValue(MapPositionProperty, value); }
        public ICommand MapEntryTappedCommand { get => (ICommand)GetValue(MapEntryTappedCommandProperty); set => SetValue(MapEntryTappedCommandProperty, value); }
        public ICommand UpdateUserMarkerCommand { get => (ICommand)GetValue(UpdateUserMarkerCommandProperty); set => SetValue(UpdateUserMarkerCommandProperty, value); }

        public event ZoomChangedEventHandler ZoomChanged;

        /// <summary>
        /// Listens to taps: those of the map interaction report the entries tapped, those of the user marker action place a user marker.
        /// The device's taps are single taps.
        /// </summary>
        public void RegisterEvents(MapInteraction mapInteraction, MapInteraction addUserMarkerAction)
        {
            // Detaching first stops a repeated call from attaching the handler twice; removing a
            // handler that isn't attached does nothing.
            UnregisterEvents();
            _mapInteraction = mapInteraction;
            _addUserMarkerAction = addUserMarkerAction;
            SingleTap += OnSingleTap;
        }

        public void UnregisterEvents()
        {
            SingleTap -= OnSingleTap;
        }

        /// <summary>
        /// Builds the layers of lines, markers and labels anew from the entries.
        /// </summary>
        public void UpdateLayers()
        {
            OnMainThread(() =>
            {
                // Only memory layers are removed, so the tile layer stays. Later layers are drawn
                // over earlier ones: lines at the bottom, markers above them in ascending
                // DrawingOrder, then labels.
                Map.Layers.RemoveAll(l => l is MemoryLayer);
                Map.Layers.Add(new MemoryLayer { Name = LinesLayer, Features = CreateLineFeatures() });
                // MinVisible and MaxVisible are resolutions: each layer shows only while the
                // view's resolution lies between them.
                foreach (var marker in (MapMarkers ?? new MapMarker[0]).OrderBy(m => m.DrawingOrder))
                    Map.Layers.Add(new MemoryLayer { Name = marker.Type, MinVisible = marker.MinVisible, MaxVisible = marker.MaxVisible, IsMapInfoLayer = marker.Popup, Features = CreateFeatures(marker.Type) });
                foreach (var label in MapLabels ?? new MapLabel[0])
                    Map.Layers.Add(new MemoryLayer { Name = label.Type, MinVisible = label.MinVisible, MaxVisible = label.MaxVisible, Features = CreateFeatures(label.Type) });
                Refresh();
            });
        }

        /// <summary>
        /// Shows the entries of one type anew (e.g. after one of them was marked done).
        /// </summary>
        public void UpdateSingleLayer(string type)
        {
            OnMainThread(() =>
            {
                // Layers are matched by name, so a marker type and a label type with the same name
                // are both refilled, and a type with no layer changes nothing.
                foreach (var layer in Map.Layers.OfType<MemoryLayer>().Where(l => l.Name == type))
                    layer.Features = CreateFeatures(type);
                Refresh();
            });
        }

        public void NavigateToPoint(double longitude, double latitude, double? resolution = null)
        {
            // Without a resolution the current zoom is kept and only the center moves.
            NavigateTo(new Point(longitude, latitude), resolution ?? Viewport.Resolution);
        }

        /// <summary>
        /// Zooms to a share of the map's zoom range: 0 % shows its coarsest tiles, 100 % two levels past its finest.
        /// </summary>
        public void ZoomToPercentage(double percentage)
        {
            // Without tiles nothing happens. A percentage within 0.01 of the current one is
            // ignored, so a value that ZoomChanged just reported doesn't navigate again.
            if (!TryGetResolutionRange(out var coarsest, out var finest) || Math.Abs(GetZoomPercentage() - percentage) < 0.01)
                return;

            // Resolution falls geometrically with the percentage: with coarsest 1000 and finest
            // 10, 50 % gives 1000 × (10 / 1000)^0.5 = 100.
            NavigateTo(Viewport.Center, coarsest * Math.Pow(finest / coarsest, percentage / 100));
        }

        public void Dispose()
        {
            UnregisterEvents();
            ViewportChanged -= OnViewportChanged;
            Map.Layers.Clear();
        }

        private void OnMapCoreSetupChanged()
        {
            var setup = MapCoreSetup;
            var map = new Mapsui.Map();
            // Without a setup, or with a missing tile file, the map has no tile layer, and zoom
            // percentages are then neither reported nor applied.
            if (setup != null && File.Exists(setup.TileDatabase))
                map.Layers.Add(new TileLayer(new MbTilesTileSource(setup.TileDatabase)) { Name = setup.MapKey });
            // The new map is assigned before UpdateLayers so that the entry layers are added to
            // it.
            Map = map;
            UpdateLayers();

            if (setup != null)
            {
                NavigateToPoint(setup.HomeLongitude, setup.HomeLatitude, setup.HomeResolution);
                RotateTo(setup.MapRotation);
            }
        }

        private IReadOnlyList<Feature> CreateFeatures(string type)
        {
            // Only marker types get an icon; label types are drawn as text alone.
            var isMarker = MapMarkers?.Any(m => m.Type == type) ?? false;
            return (MapEntries ?? new MapEntry[0]).Where(e => e.Type == type).Select(entry =>
            {
                // The entry is stored on the feature under the key "MapEntry", and OnSingleTap
                // reads it back from there.
                var feature = new Feature { Geometry = new Point(entry.Longitude, entry.Latitude), [nameof(MapEntry)] = entry };
                feature.Styles.Add(new LabelStyle { Text = entry.Name });
                if (isMarker)
                    feature.Styles.Add(new SymbolStyle { Symbol = entry.MapIcon });
                return feature;
            }).ToArray();
        }

        private IReadOnlyList<Feature> CreateLineFeatures()
        {
            return (MapLines ?? new MapLine[0]).Select(line =>
            {
                // Each line is one straight segment from its start point to its end point.
                var feature = new Feature { Geometry = new LineString(new[] { new Point(line.StartLongitude, line.StartLatitude), new Point(line.EndLongitude, line.EndLatitude) }) };
                feature.Styles.Add(new LabelStyle { Text = line.Name });
                feature.Styles.Add(new VectorStyle { LineColor = line.Color });
                return feature;
            }).ToArray();
        }

        private void OnSingleTap(object sender, TappedEventArgs e)
        {
            // Both branches can run on the same tap. The command receives a list, which is empty
            // when no entry lies within TapMargin pixels.
            if (_mapInteraction.HasFlag(MapInteraction.SingleTap))
                MapEntryTappedCommand?.Execute(GetFeaturesAt(e.WorldPosition, TapMargin).Select(f => f[nameof(MapEntry)]).OfType<MapEntry>().ToList());

            if (_addUserMarkerAction.HasFlag(MapInteraction.SingleTap) && UserMarkerTypeToPlace != UserMarkerType.None)
                PlaceUserMarker(e.WorldPosition);
        }

        private void PlaceUserMarker(Point position)
        {
            var type = UserMarkerTypeToPlace;
            // MapCoreSetup must be set here. A type value Abc gives Type "usermarker_abc" and a
            // name read under "UserMarker_DefaultName_Abc". The Key is a fresh GUID, so each
            // placed marker is distinct.
            var entry = new MapEntry
            {
                Key = Guid.NewGuid().ToString(),
                Map = MapCoreSetup.MapKey,
                Mode = Mvx.IoCProvider.Resolve<IAppSettings>().ActiveMode,
                Type = "usermarker_" + type.ToString().ToLowerInvariant(),
                IsUserGenerated = true,
                Name = AppResources.ResourceManager.GetString("UserMarker_DefaultName_" + type, AppResources.Culture),
                Longitude = position.X,
                Latitude = position.Y
            };
            // The entry is only handed to the command; this method adds nothing to the layers.
            UpdateUserMarkerCommand?.Execute(entry);
        }

        private void OnViewportChanged(object sender, EventArgs e)
        {
            MapPosition = new MapSettings.Position { Longitude = Viewport.Center.X, Latitude = Viewport.Center.Y, Resolution = Viewport.Resolution };
            // MapPosition is written on every change, but ZoomChanged is raised only when the
            // tiles give a resolution range.
            if (TryGetResolutionRange(out _, out _))
                ZoomChanged?.Invoke(this, GetZoomPercentage());
        }

        // The resolutions of the map's coarsest tiles and of the finest zoom.
        private bool TryGetResolutionRange(out double coarsest, out double finest)
        {
            // Only the first tile layer counts, and index 0 of its resolution list is taken as the
            // coarsest.
            var resolutions = Map.Layers.OfType<TileLayer>().FirstOrDefault()?.TileSource.Resolutions;
            coarsest = resolutions?.Count > 0 ? resolutions[0] : 0;
            // Example: tile resolutions from 1000 down to 40 give a finest of 40 / 4 = 10.
            finest = resolutions?.Count > 0 ? resolutions[resolutions.Count - 1] / ZoomPastTiles : 0;
            return resolutions?.Count > 0;
        }

        private double GetZoomPercentage()
        {
            TryGetResolutionRange(out var coarsest, out var finest);
            // Gives the current resolution's position on a log scale, clamped to 0–100. With
            // coarsest 1000, finest 10 and a view at 100, log(10) / log(100) gives 50 %.
            return Math.Max(0, Math.Min(100, 100 * Math.Log(coarsest / Viewport.Resolution) / Math.Log(coarsest / finest)));
        }

        private static void OnMainThread(Action action)
        {
            // Runs the action at once when already on the main thread, and otherwise queues it, so
            // the caller may return before the layers change.
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(action);
            else
                action();
        }
    }
}
