/*
 * Migration contract with checks for whether migration or a purchase restore is needed, per-key
 * data tests, import conversion, and async Migrate or SkipMigrate. SpecialMigration bundles a key,
 * data and title with an Action.
 */
using System;
using System.Threading.Tasks;

namespace EoWCompanion.Core.DependencyServices
{
    public interface IMigrationService
    {
        Boolean RestorePurchasesRequired();

        Boolean IsMigrationNecessary();

        Boolean DataNeedsMigration(String key, String data);

        SpecialMigration[] GetSpecialMigrations();

        Task Migrate();

        String MigrateForImport(String key, String data);

        Task SkipMigrate();
    }

    public class SpecialMigration
    {
        public String Key
        {
            get;
            set;
        }

        public String Data
        {
            get;
            set;
        }

        public String Title { get; set; }

        public Action Method { get; set; }
    }
}
