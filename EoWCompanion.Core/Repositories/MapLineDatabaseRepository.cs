/*
 * Returns map lines for the active mode, recoloured for the current map from MapLineColor rows.
 * The filtered list is cached in static fields together with the mode and map it was built for,
 * and it is rebuilt when either one differs on the next read. SetCurrentMap should be called
 * before reading, because the map takes part in both the cache check and the recolouring.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EoWCompanion.Core.Repositories
{
    public class MapLineDatabaseRepository : BaseDataDatabaseRepository<MapLine>, IMapLineDatabaseRepository
    {
        private static string _lastMode;
        private static List<MapLine> _mapLinesCache;
        /// <summary>
        /// Static like the cache, while _currentMap belongs to each instance, so two instances set
        /// to different maps rebuild the list in turn.
        /// </summary>
        private static string _lastMap;

        private readonly IAppSettings _settings;
        private string _currentMap;

        public MapLineDatabaseRepository(IAppSettings settings, ISQLiteService sqliteService)
            : base(sqliteService)
        {
            _settings = settings;
        }

        public void SetCurrentMap(string map)
        {
            _currentMap = map;
        }

        public override IEnumerable<MapLine> GetAll()
        {
            if (_mapLinesCache != null && _lastMode == _settings.ActiveMode && _lastMap == _currentMap)
            {
                // Colors are applied again on a cache hit, which reloads the color rows each time.
                SetLineColors(_mapLinesCache);
                return _mapLinesCache;
            }

            var list = base.GetAll().Where(e => e.Mode.Contains(_settings.ActiveMode)).ToList();
            SetLineColors(list);
            _mapLinesCache = list;
            _lastMode = _settings.ActiveMode;
            _lastMap = _currentMap;
            return list;
        }

        public override async Task<IEnumerable<MapLine>> GetAllAsync()
        {
            if (_mapLinesCache != null && _lastMode == _settings.ActiveMode && _lastMap == _currentMap)
            {
                SetLineColors(_mapLinesCache);
                return _mapLinesCache;
            }

            var list = (await base.GetAllAsync().ConfigureAwait(false)).Where(e => e.Mode.Contains(_settings.ActiveMode)).ToList();
            SetLineColors(list);
            _mapLinesCache = list;
            _lastMode = _settings.ActiveMode;
            _lastMap = _currentMap;
            return list;
        }

        private void SetLineColors(IEnumerable<MapLine> lines)
        {
            if (!string.IsNullOrEmpty(_currentMap))
            {
                var colors = this.GetAlternativeType<MapLineColor>().ToArray();
                foreach (var line in lines)
                {
                    // Each line takes the color of the first row matching both its Type and the
                    // current map; lines with no match keep the color they already have. With a
                    // null or empty map, no line is changed.
                    if (colors.Any(c => c.Type == line.Type && c.Map == _currentMap))
                    {
                        line.Color = colors.First(c => c.Type == line.Type && c.Map == _currentMap).Color;
                    }
                }
            }
        }

        public void ResetCache()
        {
            // Only the list is cleared; the stored mode and map stay, but a null list alone forces
            // a reload.
            _mapLinesCache = null;
        }
    }
}
