/*
 * Loads automaton rows once and links each one to its quest map entry and to its required echo and
 * item entries, then keeps the linked list in a static cache. GetAll and GetAllAsync do the same
 * linking, one with blocking calls and one with awaited calls, and both fill and read the same
 * cache. Whichever runs first therefore decides the list that both return afterwards. ResetCache
 * drops the list so the next call reloads and relinks from the database.
 */
using System.Linq;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EoWCompanion.Core.Repositories
{
    public class AutomatonsDatabaseRepository : BaseDataDatabaseRepository<Automaton>, IAutomatonsDatabaseRepository
    {
        /// <summary>
        /// Shared by every instance of this repository; null means not loaded yet. Callers receive
        /// the same entry objects, so any change they make stays visible until ResetCache.
        /// </summary>
        private static IList<Automaton> _automatonEntriesCache;

        public AutomatonsDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService) { }

        public override IEnumerable<Automaton> GetAll()
        {
            if(_automatonEntriesCache != null)
                return _automatonEntriesCache;
            
            var automatonEntries = base.GetAll().ToList();
            // Fetches the map, echo and item entries together so each automaton is linked from
            // these lists without a query per entry.
            var (mapEntries, echoEntries, itemEntries) = GetMultipleTypes<MapEntry, EchoEntry, ItemEntry>();

            foreach (var entry in automatonEntries)
            {
                if (entry.QuestKey != null)
                {
                    // Takes the first map entry whose key matches; Quest stays null if none
                    // matches.
                    entry.Quest = mapEntries.FirstOrDefault(i => i.Key == entry.QuestKey); ;
                }

                if (entry.EchoesRequiredKeys != null)
                {
                    // Keys are separated by semicolons, empty pieces are dropped and the rest
                    // trimmed, so "a; b;;c" gives a, b and c.
                    var echoKeys = entry.EchoesRequiredKeys.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                        .Select(e => e.Trim())
                        .ToArray();

                    // Results keep the order of echoEntries, not of the keys; a key listed twice
                    // still matches its entry once, and unknown keys are skipped.
                    entry.Echoes = echoEntries
                        .Where(i => echoKeys.Contains(i.Key))
                        .ToArray();
                }
                if (entry.ItemsRequiredKeys != null)
                {
                    var itemKeys = entry.ItemsRequiredKeys.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                       .Select(e => e.Trim())
                       .ToArray();

                    entry.Items = itemEntries
                        .Where(i => itemKeys.Contains(i.Key))
                        .ToArray();
                }
            }
            // Stored only after every entry is linked, so an exception above leaves the cache null
            // and the next call tries again.
            _automatonEntriesCache = automatonEntries;
            return automatonEntries;
        }

        public override async Task<IEnumerable<Automaton>> GetAllAsync()
        {
            if(_automatonEntriesCache != null)
                return _automatonEntriesCache;

            var automatonEntries = await base.GetAllAsync().ConfigureAwait(false);
            var entries = automatonEntries.ToList();
            // Same linking as GetAll, using the awaited loads of the related entries.
            var (mapEntries, echoEntries, itemEntries) = await GetMultipleTypesAsync<MapEntry, EchoEntry, ItemEntry>().ConfigureAwait(false);

            foreach (var entry in entries)
            {
                if (entry.QuestKey != null)
                {
                    entry.Quest = mapEntries.FirstOrDefault(i => i.Key == entry.QuestKey); ;
                }

                if (entry.EchoesRequiredKeys != null)
                {
                    var echoKeys = entry.EchoesRequiredKeys.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                        .Select(e => e.Trim())
                        .ToArray();

                    entry.Echoes = echoEntries
                        .Where(i => echoKeys.Contains(i.Key))
                        .ToArray();
                }
                if (entry.ItemsRequiredKeys != null)
                {
                    var itemKeys = entry.ItemsRequiredKeys.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                       .Select(e => e.Trim())
                       .ToArray();

                    entry.Items = itemEntries
                        .Where(i => itemKeys.Contains(i.Key))
                        .ToArray();
                }
            }
            // Fills the same static cache that GetAll reads.
            _automatonEntriesCache = entries;
            return entries;
        }

        public void ResetCache()
        {
            _automatonEntriesCache = null;
        }
    }
}
