/*
 * Checks the item list: entries grouped by category, a search that drops the headers and finds
 * names regardless of case, an empty search that restores everything, and a flat list once
 * grouping is turned off in the settings.
 */
using Xunit;

namespace EoWCompanion.Tests
{
    public class ItemTests
    {
        [Fact]
        public void ItemsAreSearchedAndGroupingOffGivesAFlatList()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            var items = phone.Run("tap Items");
            Assert.Contains("item: Accessories\n", items);
            Assert.Contains("item: Clothing\n", items);

            // "stone" finds names spelled with "Stone", and the category headers disappear while a
            // search is active.
            var stones = phone.Run("type Search stone");
            Assert.Contains("| Monster Stone |", stones);
            Assert.Contains("| Magma Stone |", stones);
            Assert.DoesNotContain("Steel Trap", stones);
            Assert.DoesNotContain("item: Accessories", stones);

            // A search with no match hides the entries, and an empty search brings the full list
            // back.
            Assert.DoesNotContain("| Zora Scale |", phone.Run("type Search xyz"));
            Assert.Contains("| Zora Scale |", phone.Run("type Search"));

            phone.Run("tap SettingsButton");
            phone.Run("toggle Group entries");
            // The grouping change shows once the settings are closed.
            var flat = phone.Run("tap Close");
            Assert.DoesNotContain("item: Accessories", flat);
            Assert.Contains("| Cat Clothes |", flat);
        }
    }
}
