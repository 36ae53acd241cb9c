/*
 * Serves Guide rows filtered to the active mode and marks a guide as locked when some in-app
 * purchase could unlock it but has not been bought. GetAll and GetAllAsync filter, materialize the
 * list, then call SetLockedState on it. Count and CountAsync count the same filtered rows without
 * working out locks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Resources;
using NLog;

namespace EoWCompanion.Core.Repositories
{
    public class GuideDatabaseRepository : BaseDataDatabaseRepository<Guide>, IGuideDatabaseRepository
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        private readonly IAppSettings _settings;

        public GuideDatabaseRepository(IAppSettings settings, ISQLiteService sqliteService)
            : base(sqliteService)
        {
            _settings = settings;
        }

        /// <inheritdoc />
        public int Count()
        {
            // Failures are logged and then rethrown unchanged; CountAsync has no such logging.
            try
            {
                return base.GetAll().Count(e => e.Mode.Contains(_settings.ActiveMode));
            }
            catch (System.Exception e)
            {
                _logger.Error(e);
                throw;
            }
        }

        public async Task<int> CountAsync()
        {
            var all = await base.GetAllAsync().ConfigureAwait(false);
            return all.Count(e => e.Mode.Contains(_settings.ActiveMode));
        }

        /// <inheritdoc />
        public override IEnumerable<Guide> GetAll()
        {
            var result = base.GetAll().Where(e => e.Mode.Contains(_settings.ActiveMode)).ToList();
            SetLockedState(result);
            return result;
        }

        /// <inheritdoc />
        public override async Task<IEnumerable<Guide>> GetAllAsync()
        {
            var all = await base.GetAllAsync().ConfigureAwait(false);
            var result = all.Where(e => e.Mode.Contains(_settings.ActiveMode)).ToList();
            SetLockedState(result);
            return result;
        }

        private void SetLockedState(List<Guide> guides)
        {
            // Gathers every distinct mapping value that starts with "guide:" across all purchases,
            // giving the set of guides that some purchase can unlock.
            var possibleUnlocks = Metadata.InAppPurchaseUnlockMapping.SelectMany(p => p.Value.Where(v => v.StartsWith("guide:"))).Distinct().ToList();
            if (possibleUnlocks.Any())
            {
                // Removing the purchased entries leaves only the unlocks the user lacks; if
                // "guide:intro" and "guide:boss" are mapped and "guide:boss" is purchased, only
                // "guide:intro" remains.
                foreach (var unlock in _settings.PurchasedUnlocks)
                {
                    if (possibleUnlocks.Contains(unlock))
                    {
                        possibleUnlocks.RemoveAll(s => s == unlock);
                    }
                }

                // Stripping the prefix gives the ContentFile name, so in that example every guide
                // whose ContentFile is "intro" gets IsLocked set.
                foreach (var lockedGuide in possibleUnlocks.Select(g => g.Replace("guide:", string.Empty)))
                {
                    foreach (var guide in guides.Where(g => g.ContentFile == lockedGuide))
                    {
                        // Only true is ever assigned here; guides that don't match keep their
                        // existing IsLocked value.
                        guide.IsLocked = true;
                    }
                }
            }
        }
    }
}
