/*
 * Checks that the enemy pages stay behind the purchase page until the monster unlock is granted.
 * After the unlock they show category tabs, alphabetically grouped entries and a search that
 * narrows only the active tab and is reset when the tab changes.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace EoWCompanion.Tests
{
    public class EnemyTests
    {
        [Fact]
        public void UnlockedEnemiesShowTabsByCategoryAndTheSearchNarrowsTheActiveTab()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            // Before the unlock, the menu entry leads to the purchase page instead of the enemy
            // list.
            Assert.Contains("(InAppPurchasingRootPage)", phone.Run("tap Enemies"));

            TestApp.Unlock(phone, "monster");
            phone.Run("menu");
            var normal = phone.Run("tap Enemies");
            Assert.Contains("tabs: [Monsters] | Bosses | Strategies", normal);
            // The regex requires the category headers in this order, each with its named enemies
            // directly below it.
            Assert.Matches(new Regex("item: Aquatic\n.*Octorok.*\nitem: Beasts\n.*Club Boarblin.*\n.*Crow.*\nitem: Other\n.*Zol"), normal);

            var found = phone.Run("type Search rock");
            Assert.Contains("Octorok", found);
            Assert.DoesNotContain("Crow", found);

            var boss = phone.Run("tap Bosses");
            // Switching tab resets the search text, so the boss tab is searched on its own.
            Assert.Contains("search: \"\"", boss);
            Assert.Contains("item: Dungeon bosses", boss);
            Assert.DoesNotContain("Mothula", phone.Run("type Search rock"));
            Assert.Contains("Mothula", phone.Run("type Search moth"));
        }
    }
}
