/*
 * Checks, through the app's own repository interfaces resolved by name inside a started phone,
 * that the bundled content database holds the expected default mode, three maps and thirteen
 * echoes.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class ContentTests
    {
        // The shipped content database, copied by the head's SQLiteService on first use, read through the repositories the app resolves.
        [Fact]
        public void TheRepositoriesReadTheShippedContent()
        {
            using var phone = Phone.Start(TestApp.NewDataFolder());

            // dynamic is used because each repository is resolved from a type name string, so
            // members such as Key and Name are bound only at run time.
            dynamic mode = App.Resolve(phone, "EoWCompanion.Core.Repositories.IModeDatabaseRepository").GetDefault();
            Assert.Equal(("normal", "Normal"), ((string)mode.Key, (string)mode.Name));

            var maps = ((IEnumerable<dynamic>)App.Resolve(phone, "EoWCompanion.Core.Repositories.IMapDatabaseRepository").GetAll()).ToList();
            Assert.Equal(new[] { "eow-hyrule", "eow-still-world", "eow-suthorn-ruins" }, maps.Select(m => (string)m.Key).OrderBy(k => k));
            // maps[0] is taken in the repository's own order, not the sorted order checked above,
            // so this assumes the overworld map comes first.
            Assert.Equal(("Overworld", "eow-hyrule.mbtiles", "EOWHYRULE"), ((string)maps[0].Type, (string)maps[0].File, (string)maps[0].Tag));

            var echoes = ((IEnumerable<dynamic>)App.Resolve(phone, "EoWCompanion.Core.Repositories.IEchoEntryDatabaseRepository").GetAll()).ToList();
            Assert.Equal(13, echoes.Count);
            // Each group becomes text such as "enemy: 8", sorted so the check does not depend on
            // the repository's order; 8 + 5 matches the count of 13 above.
            Assert.Equal(new[] { "enemy: 8", "object: 5" }, echoes.GroupBy(e => (string)e.Type).Select(g => g.Key + ": " + g.Count()).OrderBy(g => g));
            Assert.Contains(echoes, e => e.Name == "Octorok" && e.Cost == 2 && e.MapEntryKey == "echo-octorok");
        }
    }
}
