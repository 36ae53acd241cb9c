/*
 * Loads Map rows together with MapThemeColor rows and caches both lists statically. Each map's
 * Color is set from the entry matching its key and the currently selected app theme. Colors are
 * reapplied on every read, cache hits included, so a theme change takes effect without a reload.
 * The class also exposes fixed map type keys and the distinct download tags of all maps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;

namespace EoWCompanion.Core.Repositories
{
    public class MapDatabaseRepository : BaseDataDatabaseRepository<Map>, IMapDatabaseRepository
    {
        private static List<Map> _mapsCache;
        /// <summary>
        /// Stored alongside _mapsCache; both must be non-null for the cached path to be taken.
        /// </summary>
        private static List<MapThemeColor> _mapThemeColorcCache;
        private readonly IAppSettings _settings;

        /// <inheritdoc />
        public string OverworldTypeKey => "Overworld";

        /// <inheritdoc />
        public string UnderworldTypeKey => "Underworld";

        /// <inheritdoc />
        public string DungeonTypeKey => "Dungeon";

        public MapDatabaseRepository(IAppSettings settings, ISQLiteService sqliteService)
            : base(sqliteService)
        {
            _settings = settings;
        }

        /// <inheritdoc />
        public override IEnumerable<Map> GetAll()
        {
            if (_mapsCache != null && _mapThemeColorcCache != null)
            {
                // Reapplying colors here updates the cached maps in place when SelectedAppTheme
                // has changed since they were loaded.
                SetMapColors(_mapsCache, _mapThemeColorcCache);

                return _mapsCache;
            }
            var maps = base.GetAll().ToList();

            // Theme colors come from a second table through the base repository's alternative-type
            // query.
            var colors = GetAlternativeType<MapThemeColor>().ToList();

            SetMapColors(maps, colors);
            _mapsCache = maps;
            _mapThemeColorcCache = colors;

            return maps;
        }

        /// <inheritdoc />
        public override async Task<IEnumerable<Map>> GetAllAsync()
        {
            if (_mapsCache != null && _mapThemeColorcCache != null)
            {
                SetMapColors(_mapsCache, _mapThemeColorcCache);

                return _mapsCache;
            }
            var maps = (await base.GetAllAsync().ConfigureAwait(false)).ToList();

            var colors = (await GetAlternativeTypeAsync<MapThemeColor>().ConfigureAwait(false)).ToList();

            SetMapColors(maps, colors);
            _mapsCache = maps;
            _mapThemeColorcCache = colors;

            return maps;
        }

        private void SetMapColors(IList<Map> maps, IList<MapThemeColor> colors)
        {
            foreach (var map in maps)
            {
                // A match needs Map equal to the map's Key and Theme equal to the theme's string
                // form; for key "Forest" under theme "Dark", only a row with Map "Forest" and
                // Theme "Dark" applies, and the first such row wins. A map with no matching row
                // keeps its current Color.
                if (colors.Any(c => c.Map == map.Key && c.Theme == _settings.SelectedAppTheme.ToString()))
                {
                    map.Color = colors.First(c => c.Map == map.Key && c.Theme == _settings.SelectedAppTheme.ToString()).Color;
                }
            }
        }

        /// <inheritdoc />
        public IEnumerable<string> GetAllDownloadTags()
        {
            // This goes through GetAll, so the first call loads and caches the maps; Distinct
            // keeps each tag only once.
            return GetAll().Select(m => m.Tag).Distinct();
        }

        /// <inheritdoc />
        public async Task<IEnumerable<string>> GetAllDownloadTagsAsync()
        {
            var all = await GetAllAsync().ConfigureAwait(false);
            return all.Select(m => m.Tag).Distinct();
        }

        /// <inheritdoc />
        public void ResetCache()
        {
            // Both caches are cleared so the next read reloads maps and colors together.
            _mapsCache = null;
            _mapThemeColorcCache = null;
        }
    }
}
