/*
 * Collects what a map view needs to start: the tile database, map key, home position, rotation,
 * level navigation keys and color, copied from a Map and an optional saved position.
 */
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;

namespace EoWCompanion.Core.Model
{
    public class MapCoreSetup
    {
        public string MapKey { get; set; }

        public string TileDatabase { get; set; }

        public double HomeLongitude { get; set; }

        public double HomeLatitude { get; set; }

        public double HomeResolution { get; set; }

        public double MapRotation { get; set; }

        public string LevelDownKey { get; set; }

        public string LevelUpKey { get; set; }

        /// <summary>
        /// True when either neighbouring level key is set.
        /// </summary>
        public bool HasLevelNavigation => !string.IsNullOrEmpty(LevelDownKey) || !string.IsNullOrEmpty(LevelUpKey);

        public string Color { get; set; }
        
        public bool UsePreviousMapPosition { get; set; }

        public MapCoreSetup(string tileDatabase, Map map, MapSettings.Position position)
        {
            MapKey = map.Key;
            TileDatabase = tileDatabase;
            // A non-null saved position overrides each of the map's start longitude, latitude and
            // resolution.
            HomeLongitude = position?.Longitude ?? map?.StartLongitude ?? 0;
            HomeLatitude = position?.Latitude ?? map?.StartLatitude ?? 0;
            HomeResolution = position?.Resolution ?? map?.StartResolution ?? 4;
            MapRotation = map.Rotation;
            LevelDownKey = map.LevelDown;
            LevelUpKey = map.LevelUp;
            Color = map?.Color;
        }
    }
}
