// Stand-in for Mapsui (and the namespaces of SkiaSharp.Views.Forms the map page imports): a map of layers, each holding
// features (a geometry, fields by name, the styles it is shown with), and the viewport that looks at it. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BruTile;
using Mapsui.Geometries;
using Mapsui.Providers;
using Mapsui.Styles;

namespace Mapsui
{
	// The layers of a map, the first drawn first (at the bottom).
	public class Map
	{
		public List<Layers.Layer> Layers { get; } = new List<Layers.Layer>();
	}

	// What the map control looks at: the centre (map units), the resolution (map units per pixel) and the rotation (degrees).
	public class Viewport
	{
		public Point Center { get; internal set; } = new Point(0, 0);
		public double Resolution { get; internal set; } = 1;
		public double Rotation { get; internal set; }
	}
}

namespace Mapsui.Geometries
{
	public abstract class Geometry
	{
		// The points that make the geometry.
		public abstract IEnumerable<Point> Vertices { get; }
	}

	public class Point : Geometry
	{
		public Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; }
		public double Y { get; }

		public override IEnumerable<Point> Vertices => new[] { this };

		public double Distance(Point other) => Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y));

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0:F0}, {1:F0}", X, Y);
	}

	public class LineString : Geometry
	{
		private readonly Point[] _vertices;

		public LineString(IEnumerable<Point> vertices)
		{
			_vertices = vertices.ToArray();
		}

		public override IEnumerable<Point> Vertices => _vertices;

		public override string ToString() => string.Join(" – ", _vertices.Select(v => v.ToString()));
	}
}

namespace Mapsui.Providers
{
	// A thing on the map: its geometry, its fields by name and the styles it is shown with.
	public class Feature
	{
		private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

		public Geometry Geometry { get; set; }

		public List<IStyle> Styles { get; } = new List<IStyle>();

		public object this[string field]
		{
			get => _fields.TryGetValue(field, out var value) ? value : null;
			set => _fields[field] = value;
		}

		// As the user sees it: its styles (label, symbol, line colour) and where it is.
		public override string ToString() => string.Join(" | ", Styles.Select(s => s.ToString()).Where(s => s.Length > 0).Concat(new[] { Geometry?.ToString() }));
	}
}

namespace Mapsui.Styles
{
	public interface IStyle
	{
	}

	// The image a point is shown with.
	public class SymbolStyle : IStyle
	{
		public string Symbol { get; set; }

		public override string ToString() => Symbol ?? string.Empty;
	}

	// A text written at a point.
	public class LabelStyle : IStyle
	{
		public string Text { get; set; }

		public override string ToString() => Text ?? string.Empty;
	}

	// The colour of a line.
	public class VectorStyle : IStyle
	{
		public string LineColor { get; set; }

		public override string ToString() => "line " + LineColor;
	}
}

namespace Mapsui.Layers
{
	public abstract class Layer
	{
		public string Name { get; set; }
		public bool Enabled { get; set; } = true;

		// The resolutions between which the layer is shown.
		public double MinVisible { get; set; }
		public double MaxVisible { get; set; } = double.MaxValue;

		// Whether a tap asks this layer for the features at the tapped place.
		public bool IsMapInfoLayer { get; set; }

		public bool IsVisibleAt(double resolution) => Enabled && MinVisible <= resolution && resolution <= MaxVisible;
	}

	// The map's ground: the tiles of a tile source.
	public class TileLayer : Layer
	{
		public TileLayer(ITileSource tileSource)
		{
			TileSource = tileSource;
			Name = tileSource.Name;
		}

		public ITileSource TileSource { get; }
	}

	// Features kept in memory; a new list replaces the shown ones.
	public class MemoryLayer : Layer
	{
		public IReadOnlyList<Feature> Features { get; set; } = Array.Empty<Feature>();
	}
}

namespace Mapsui.Projection { internal static class NamespaceMarker { } }
namespace Mapsui.Utilities { internal static class NamespaceMarker { } }
namespace SkiaSharp.Views.Forms { internal static class NamespaceMarker { } }
