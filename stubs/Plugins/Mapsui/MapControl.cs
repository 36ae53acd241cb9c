// Stand-in for Mapsui.UI.Forms' MapControl: a Forms view that shows a Map through its Viewport and reports taps with the place
// tapped in map units. Nothing is drawn: the features shown (those of the layers visible at the resolution, inside the viewport)
// are the control's child views, one each, so the device can show them and tap them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Xamarin.Forms;
using Point = Mapsui.Geometries.Point;

namespace Mapsui.UI.Forms
{
	public class MapControl : Layout<View>
	{
		private Map _map = new Map();

		// Whether map controls draw with the GPU; the app sets it from its settings at start.
		public static bool UseGPU { get; set; }

		public MapControl()
		{
			// Device hook: a tap on the map itself is a tap at its centre (where the crosshair is).
			var tap = new TapGestureRecognizer();
			tap.Tapped += (s, e) => OnSingleTap(Viewport.Center);
			GestureRecognizers.Add(tap);
		}

		public Map Map
		{
			get => _map;
			set
			{
				_map = value;
				Refresh();
			}
		}

		public Viewport Viewport { get; } = new Viewport();

		public event EventHandler ViewportChanged;
		public event EventHandler<TappedEventArgs> SingleTap;

		public void NavigateTo(Point center, double resolution)
		{
			RunOnMainThread(() =>
			{
				if (center.X == Viewport.Center.X && center.Y == Viewport.Center.Y && resolution == Viewport.Resolution)
					return;
				Viewport.Center = center;
				Viewport.Resolution = resolution;
				ViewportChanged?.Invoke(this, EventArgs.Empty);
				ShowFeatures();
			});
		}

		public void RotateTo(double rotation)
		{
			RunOnMainThread(() =>
			{
				Viewport.Rotation = rotation;
				ViewportChanged?.Invoke(this, EventArgs.Empty);
			});
		}

		// The features of the map info layers shown at the resolution that lie within margin pixels of the position, the nearest first.
		public IList<Feature> GetFeaturesAt(Point position, double margin)
		{
			return Map.Layers.OfType<MemoryLayer>().Where(l => l.IsMapInfoLayer && l.IsVisibleAt(Viewport.Resolution)).SelectMany(l => l.Features)
				.Select(f => (Feature: f, Distance: f.Geometry.Vertices.Min(v => v.Distance(position))))
				.Where(f => f.Distance <= margin * Viewport.Resolution).OrderBy(f => f.Distance).Select(f => f.Feature).ToList();
		}

		// Shows the map anew after its layers or their features changed.
		public void Refresh() => RunOnMainThread(ShowFeatures);

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			ShowFeatures();
		}

		protected override void LayoutChildren(double x, double y, double width, double height)
		{
		}

		private void ShowFeatures()
		{
			// The viewport's extent in map units (all of the map while the control has no size yet).
			double halfWidth = Width > 0 ? Width / 2 * Viewport.Resolution : double.MaxValue, halfHeight = Height > 0 ? Height / 2 * Viewport.Resolution : double.MaxValue;
			var shown = Map.Layers.OfType<MemoryLayer>().Where(l => l.IsVisibleAt(Viewport.Resolution)).SelectMany(l => l.Features)
				.Where(f => f.Geometry.Vertices.Min(v => v.X) <= Viewport.Center.X + halfWidth && f.Geometry.Vertices.Max(v => v.X) >= Viewport.Center.X - halfWidth
					&& f.Geometry.Vertices.Min(v => v.Y) <= Viewport.Center.Y + halfHeight && f.Geometry.Vertices.Max(v => v.Y) >= Viewport.Center.Y - halfHeight)
				.ToList();
			Children.Clear();
			foreach (var feature in shown)
				Children.Add(new FeatureView(this, feature));
		}

		private void OnSingleTap(Point position) => SingleTap?.Invoke(this, new TappedEventArgs(position));

		private static void RunOnMainThread(Action action)
		{
			if (Device.IsInvokeRequired)
				Device.BeginInvokeOnMainThread(action);
			else
				action();
		}

		// The map as the user sees it: its ground (first tile layer's name and source), the viewport and the zoom level of its tiles.
		public override string ToString()
		{
			var ground = Map.Layers.OfType<TileLayer>().FirstOrDefault();
			var zoom = ground?.TileSource.Resolutions.Count > 0 ? Math.Log(ground.TileSource.Resolutions[0] / Viewport.Resolution, 2) : 0;
			return string.Format(CultureInfo.InvariantCulture, "{0} ({1}) | centre {2} | resolution {3:F2} | rotation {4:F0} | zoom {5:F1}",
				ground?.Name, ground?.TileSource.Name, Viewport.Center, Viewport.Resolution, Viewport.Rotation, zoom);
		}

		// A feature shown; a tap on it is a tap on the map where it lies.
		private sealed class FeatureView : View
		{
			public FeatureView(MapControl map, Feature feature)
			{
				Feature = feature;
				var tap = new TapGestureRecognizer();
				tap.Tapped += (s, e) => map.OnSingleTap(feature.Geometry.Vertices.First());
				GestureRecognizers.Add(tap);
			}

			public Feature Feature { get; }
		}
	}

	public class TappedEventArgs : EventArgs
	{
		public TappedEventArgs(Point worldPosition)
		{
			WorldPosition = worldPosition;
		}

		// The place tapped, in map units.
		public Point WorldPosition { get; }
	}
}
