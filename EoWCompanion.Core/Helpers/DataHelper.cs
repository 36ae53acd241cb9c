using EoWCompanion.Core.Repositories;
using MvvmCross;

namespace EoWCompanion.Core.Helpers
{
    public static class DataHelper
    {
        /// <summary>
        /// Drops the cached entries that carry progress, so that they are read again for the active mode and save slot
        /// </summary>
        public static void ResetProgressRepositoryCaches()
        {
            // Every repository holding progress must be reset here, or it keeps showing the
            // previous mode's or slot's values.
            Mvx.IoCProvider.Resolve<IMapEntryDatabaseRepository>().ResetCache();
            Mvx.IoCProvider.Resolve<IMapLineDatabaseRepository>().ResetCache();
            Mvx.IoCProvider.Resolve<IEchoEntryDatabaseRepository>().ResetCache();
            Mvx.IoCProvider.Resolve<IAutomatonsDatabaseRepository>().ResetCache();
            Mvx.IoCProvider.Resolve<ISmoothieRecipeDatabaseRepository>().ResetCache();
        }
    }
}
