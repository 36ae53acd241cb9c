// Stand-in for BruTile and BruTile.MbTiles: a tile source over an MBTiles file (an SQLite database of map tiles), read through
// its metadata table: the map's name and the zoom levels it holds. No tile is read: nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SQLite;

namespace BruTile
{
	// A source of map tiles: its name and the resolution (map units per pixel) of each zoom level it holds, the coarsest first.
	public interface ITileSource
	{
		string Name { get; }
		IReadOnlyList<double> Resolutions { get; }
	}
}

namespace BruTile.MbTiles
{
	public class MbTilesTileSource : ITileSource
	{
		// A tile is 256 pixels wide; zoom level 0 is one tile over the web mercator plane (2 × 20037508.34 m).
		private const double ZoomZeroResolution = 2 * 20037508.342789244 / 256;

		public MbTilesTileSource(string file)
		{
			using (var database = new SQLiteConnection(file, SQLiteOpenFlags.ReadOnly))
			{
				var metadata = database.Query<Metadata>("SELECT name, value FROM metadata").ToDictionary(m => m.Name, m => m.Value);
				Name = metadata.TryGetValue("name", out var name) ? name : System.IO.Path.GetFileNameWithoutExtension(file);
				int minZoom = int.Parse(metadata["minzoom"], CultureInfo.InvariantCulture), maxZoom = int.Parse(metadata["maxzoom"], CultureInfo.InvariantCulture);
				Resolutions = Enumerable.Range(minZoom, maxZoom - minZoom + 1).Select(zoom => ZoomZeroResolution / Math.Pow(2, zoom)).ToArray();
			}
		}

		public string Name { get; }
		public IReadOnlyList<double> Resolutions { get; }

		private class Metadata
		{
			[Column("name")] public string Name { get; set; }
			[Column("value")] public string Value { get; set; }
		}
	}
}
