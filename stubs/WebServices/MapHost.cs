// The map download host of the stand-in web server: the files of each download tag, each a placeholder MBTiles (SQLite with
// the MBTiles metadata and a few blank PNG tiles at low zoom over the map's extent), made on first request and kept.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using SQLite;

namespace WebServices
{
	public partial class WebServer
	{
		private const double HalfWorld = 20037508.342789244; // half the width of the web mercator plane in metres
		private const int MaxZoom = 3;

		private readonly Dictionary<string, byte[]> _mapFiles = new Dictionary<string, byte[]>();

		private Reply Maps(string[] path)
		{
			if (!(_data["maps"][path[0]] is JsonArray package))
				return Error(404, $"There is no map package \"{path[0]}\".");
			if (path.Length == 1)
				return Json(200, new JsonArray(package.Select(map => (JsonNode)new JsonObject { ["File"] = (string)map["file"], ["Size"] = MapFile(map).Length }).ToArray()));
			var file = package.FirstOrDefault(map => (string)map["file"] == path[1]);
			return path.Length == 2 && file != null
				? new Reply(200, "application/vnd.sqlite3", MapFile(file))
				: Error(404, $"The map package \"{path[0]}\" has no file \"{string.Join("/", path.Skip(1))}\".");
		}

		private byte[] MapFile(JsonNode map)
		{
			var file = (string)map["file"];
			if (!_mapFiles.TryGetValue(file, out var bytes))
				_mapFiles[file] = bytes = CreateMbTiles(map);
			return bytes;
		}

		private static byte[] CreateMbTiles(JsonNode map)
		{
			var path = Path.Combine(Path.GetTempPath(), $"eow-map-{Guid.NewGuid():N}.mbtiles");
			try
			{
				var extent = (double)map["extent"];
				var longitude = extent / HalfWorld * 180;
				var latitude = Math.Atan(Math.Sinh(extent / HalfWorld * Math.PI)) * 180 / Math.PI;
				var tile = CreatePng(256, Convert.ToUInt32((string)map["color"], 16));
				using (var database = new SQLiteConnection(path))
				{
					database.Execute("CREATE TABLE metadata (name TEXT, value TEXT)");
					database.Execute("CREATE TABLE tiles (zoom_level INTEGER, tile_column INTEGER, tile_row INTEGER, tile_data BLOB)");
					database.Execute("CREATE UNIQUE INDEX tile_index ON tiles (zoom_level, tile_column, tile_row)");
					database.RunInTransaction(() =>
					{
						foreach (var (name, value) in new[]
						{
							("name", (string)map["name"]), ("type", "baselayer"), ("version", "1.0"), ("description", $"Placeholder map of {map["name"]}"),
							("format", "png"), ("bounds", FormattableString.Invariant($"{-longitude:F6},{-latitude:F6},{longitude:F6},{latitude:F6}")),
							("center", "0,0,1"), ("minzoom", "0"), ("maxzoom", MaxZoom.ToString()),
						})
							database.Execute("INSERT INTO metadata (name, value) VALUES (?, ?)", name, value);
						for (var zoom = 0; zoom <= MaxZoom; zoom++)
						{
							var size = 2 * HalfWorld / (1 << zoom);
							int first = (int)((HalfWorld - extent) / size), last = Math.Min((1 << zoom) - 1, (int)((HalfWorld + extent) / size));
							for (var column = first; column <= last; column++)
								for (var row = first; row <= last; row++)
									database.Execute("INSERT INTO tiles VALUES (?, ?, ?, ?)", zoom, column, row, tile);
						}
					});
				}
				return File.ReadAllBytes(path);
			}
			finally
			{
				File.Delete(path);
			}
		}

		// A square PNG of one colour (0xRRGGBB).
		private static byte[] CreatePng(int size, uint color)
		{
			var pixels = new byte[size * (size * 3 + 1)];
			for (var i = 0; i < pixels.Length; i++)
			{
				var channel = i % (size * 3 + 1) - 1;
				pixels[i] = channel < 0 ? (byte)0 : (byte)(color >> (16 - channel % 3 * 8));
			}
			var compressed = new MemoryStream();
			using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
				zlib.Write(pixels);
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, size);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), size);
			header[8] = 8; // bits per channel
			header[9] = 2; // RGB
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		private static void WriteChunk(Stream png, string type, byte[] data)
		{
			var chunk = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			var number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(chunk);
			var crc = 0xFFFFFFFFu;
			foreach (var b in chunk)
			{
				crc ^= b;
				for (var bit = 0; bit < 8; bit++)
					crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
			}
			BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			png.Write(number);
		}
	}
}
