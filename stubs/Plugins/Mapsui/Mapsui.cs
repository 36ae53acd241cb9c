// Stand-in for Mapsui, Mapsui.Forms, BruTile and SkiaSharp.Views.Forms: the namespaces the map page imports, the map control's GPU switch and the point type its alias names.
namespace Mapsui.UI.Forms
{
	public class MapControl
	{
		// Whether map controls draw with the GPU; the app sets it from its settings at start.
		public static bool UseGPU { get; set; }
	}
}

namespace Mapsui.Geometries
{
	public class Point
	{
	}
}

namespace Mapsui.Projection { internal static class NamespaceMarker { } }
namespace Mapsui.Layers { internal static class NamespaceMarker { } }
namespace Mapsui.Utilities { internal static class NamespaceMarker { } }
namespace Mapsui.Providers { internal static class NamespaceMarker { } }
namespace Mapsui.Styles { internal static class NamespaceMarker { } }
namespace BruTile.MbTiles { internal static class NamespaceMarker { } }
namespace SkiaSharp.Views.Forms { internal static class NamespaceMarker { } }
