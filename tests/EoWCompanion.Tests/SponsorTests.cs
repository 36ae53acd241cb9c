/*
 * Opens the sponsors page and checks that each tab ranks sponsors by amount spent and that a
 * search filters by name without renumbering.
 */
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class SponsorTests
    {
        [Fact]
        public void SponsorsAreRankedByAmountPerAppAndSearchKeepsTheName()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            var thisApp = phone.Run("tap Sponsors");
            Assert.Contains("tabs: [This app] | All apps | Tips", thisApp);
            Assert.Matches(@"Sponsor_Rank1.png\] \| 1 \| .* \| Anna Hylia \| 1 purchases \| \$10.79\n.*Sponsor_Rank2.png\] \| 2 \| .* \| Chio \| 2 purchases \| \$4.86\n", thisApp);
            Assert.DoesNotContain("Bo Rito", thisApp);

            var allApps = phone.Run("tap All apps");
            // All apps counts purchases across apps, so a sponsor absent from This app can lead
            // and a total can grow, as 1 purchase becomes 2.
            Assert.Matches(@"\| 1 \| .* \| Bo Rito \| .*\n.*\| 2 \| .* \| Anna Hylia \| 2 purchases \| \$14.02\n.*\| 3 \| .* \| Chio \|", allApps);

            var found = phone.Run("type Search an");
            // The single match for an keeps its rank of 2 from the full list instead of becoming
            // 1.
            Assert.Contains("| 2 | ", found);
            Assert.Contains("Anna Hylia", found);
            Assert.DoesNotContain("Bo Rito", found);
            Assert.DoesNotContain("Chio", found);
        }
    }
}
