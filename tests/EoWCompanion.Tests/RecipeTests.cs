/*
 * Drives the app on a phone through text commands for five menu pages (smoothie recipes,
 * automatons, amiibos, statistics and tips) and checks the screen text that each Run returns.
 * Entries are ticked on a page and then read back. Three of the five tests restart the phone, so
 * ticks that show up again afterwards must have been stored, not just kept on the page. Pages
 * behind a purchase are unlocked first with TestApp.Unlock, and the automaton test downloads the
 * maps before it opens the map.
 */
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    // Smoothie recipes, automatons, amiibos, statistics and tips & tricks, each reached from the menu.
    public class RecipeTests
    {
        [Fact]
        public void SmoothieRecipesDoneSurvivesARestartAndSearchAndDoneFilterNarrowTheList()
        {
            using var phone = TestApp.StartFresh();
            TestApp.Unlock(phone, "smoothierecipes");
            phone.Run("menu");
            // The counter counts ticked ingredients out of six, so the two toggles below move it
            // from 0 / 6 to 2 / 6.
            Assert.Contains("text: 0 / 6", phone.Run("tap Smoothie recipes"));
            phone.Run("toggle Electro Apple");
            Assert.Contains("text: 2 / 6", phone.Run("toggle Warm Pepper"));

            // Fresh Milk is in the milky and the bubble smoothie
            var screen = phone.Run("type Search milk");
            Assert.Contains("Milky Smoothie", screen);
            Assert.Contains("Bubble Smoothie", screen);
            Assert.DoesNotContain("Apple Smoothie", screen);
            // A term longer than any name matches nothing, and the list then has no item line at
            // all.
            Assert.DoesNotContain("item:", phone.Run("type Search applesauce"));

            // The restart drops what the page held in memory, so the switch states and the 2 / 6
            // below can only come from stored progress; Fresh Milk stays off because it was never
            // toggled.
            phone.Restart();
            phone.Run("menu");
            screen = phone.Run("tap Smoothie recipes");
            Assert.Contains("[switch Electro Apple: on]", screen);
            Assert.Contains("[switch Fresh Milk: off]", screen);
            Assert.Contains("text: 2 / 6", screen);

            phone.Run("tap Settings.png");
            // With Done applied, the apple and warm smoothies, whose ingredients were ticked, stay
            // in the list and the milky one goes.
            screen = phone.Run("tap Done");
            Assert.Contains("Apple Smoothie", screen);
            Assert.Contains("Warm Smoothie", screen);
            Assert.DoesNotContain("Milky Smoothie", screen);
        }

        [Fact]
        public void AutomatonDoneSurvivesARestartItsPartsShowTheEchoDoneInEchoesAndOpenTheirPagesAndMapOpensTheQuest()
        {
            using var phone = TestApp.StartFresh();
            // The maps are downloaded and the map page awaited first, because the Map button at
            // the end opens the quest on the map.
            phone.Run("tap Download");
            phone.WaitFor("(MapPage)");
            TestApp.Unlock(phone, "automatons");
            phone.Run("menu");
            phone.Run("tap Echoes");
            // Ticking the Octorok echo here is what makes the automaton part built from it show
            // the show_done image.
            phone.Run("toggle Spits rocks at enemies from the water.");

            phone.Run("menu");
            var screen = phone.Run("tap Automatons");
            // Each row shows the images of its parts, and a done echo gets the show_done image
            // next to it.
            Assert.Contains("[image: Echo_Octorok.png] | [image: show_done] | [image: Item_Monster_Stone.png]", screen);
            Assert.Contains("[image: Echo_Crow.png] | [image: Echo_Albatrawl.png]", screen);

            Assert.DoesNotContain("Tocktorok", phone.Run("type Search gizmol"));
            // With the search narrowed to one automaton, its Required switch is the one toggled,
            // and the counter moves to one done out of four.
            Assert.Contains("text: 1 / 4", phone.Run("toggle Required"));

            phone.Restart();
            phone.Run("menu");
            phone.Run("tap Automatons");
            // After the restart, the searched row also shows the numbers beside the sword and
            // heart images, 2 and 6, and its switch comes back on from storage.
            Assert.Contains("Gizmol | [image: Sword.png] | 2 | [image: Heart.png] | 6", phone.Run("type Search gizmol"));
            Assert.Contains("[switch Required: on]", phone.Screen());

            phone.Run("type Search octorok");
            // Tapping a part's image opens the page of what it shows: first the echo page, then
            // the item's page, each left again with back.
            Assert.Contains("(EchoPage)", phone.Run("tap Echo_Octorok.png"));
            phone.Run("back");
            Assert.Contains("item: [image: Item_Monster_Stone.png] | Monster Stone", phone.Run("tap Item_Monster_Stone.png"));
            phone.Run("back");
            // The map centres on the coordinates of the automaton's quest and shows the quest's
            // text.
            var map = phone.Run("tap Map.png");
            Assert.Contains("centre -800000, 200000", map);
            Assert.Contains("text: Automaton Engineer Dampé", map);
        }

        [Fact]
        public void AmiiboDoneSurvivesARestartAndAGroupIsDoneOnlyOnceConfirmed()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            var screen = phone.Run("tap Amiibos");
            Assert.Contains("item: Super Smash Bros. series | [switch Super Smash Bros. series: off]", screen);
            Assert.Contains("item: The Legend of Zelda series", screen);
            // A group header has its own switch, and a member with a disabled switch cannot be
            // ticked.
            Assert.Contains("[switch Ganondorf (Super Smash Bros.): off (disabled)]", screen);

            phone.Run("toggle Zelda (Echoes of Wisdom)");
            // Turning a group on asks first: No leaves its members off, and Yes turns every member
            // on.
            phone.Run("toggle Super Smash Bros. series");
            Assert.Contains("[switch Zelda (Super Smash Bros.): off]", phone.Run("answer No"));
            phone.Run("toggle Super Smash Bros. series");
            Assert.Contains("[switch Zelda (Super Smash Bros.): on]", phone.Run("answer Yes"));

            // Searching smash keeps that series' members and drops amiibos of other series.
            screen = phone.Run("type Search smash");
            Assert.Contains("Ganondorf", screen);
            Assert.DoesNotContain("Link (Archer)", screen);

            // Both the single toggle and the group's confirmed toggle must come back from storage,
            // while Link (Archer) was never touched.
            phone.Restart();
            phone.Run("menu");
            screen = phone.Run("tap Amiibos");
            Assert.Contains("[switch Zelda (Echoes of Wisdom): on]", screen);
            Assert.Contains("[switch Zelda (Super Smash Bros.): on]", screen);
            Assert.Contains("[switch Link (Archer): off]", screen);
        }

        [Fact]
        public void StatisticsCountTheSummaryAndEachMapAreaAndATickedChecklistEntryRaisesItsCount()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            var screen = phone.Run("tap Statistics");
            // Each expected line ends in a newline, so Heart pieces 0 / 5 cannot match a longer
            // count such as 0 / 50.
            Assert.Contains("item: Summary | 0.00%\n", screen);
            Assert.Contains("Heart pieces | 0 / 5\n", screen);
            Assert.Contains("Echoes | 0 / 13\n", screen);
            Assert.Contains("Automatons | 0 / 4\n", screen);
            Assert.Contains("item: Hyrule | 0.00%\n", screen);
            Assert.Contains("item: Suthorn Ruins | 0.00%\n", screen);

            phone.Run("menu");
            phone.Run("tap Checklist");
            // Ticking one heart piece raises both the heart piece count and the Hyrule area's
            // percentage, which is shown with two decimals.
            phone.Run("toggle On a ledge above the Suthorn Forest; stack beds to climb up.");
            phone.Run("menu");
            screen = phone.Run("tap Statistics");
            Assert.Contains("Heart pieces | 1 / 5\n", screen);
            Assert.Contains("item: Hyrule | 6.67%\n", screen);
        }

        [Fact]
        public void TipsAndTricksAreSearchedAndSortedByName()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            var screen = phone.Run("tap Tips & tricks");
            // By default the tips are in name order, A to Z.
            Assert.True(screen.IndexOf("Rupee farming") < screen.IndexOf("Smoothie effects") && screen.IndexOf("Smoothie effects") < screen.IndexOf("Stacking echoes"));

            // "of" is in the smoothie and the echo tip
            screen = phone.Run("type Search of");
            Assert.Contains("Smoothie effects", screen);
            Assert.Contains("Stacking echoes", screen);
            Assert.DoesNotContain("Rupee farming", screen);
            Assert.DoesNotContain("item:", phone.Run("type Search shield"));

            // An empty search brings every tip back before the sort is switched to Z-A, so all
            // three can be compared.
            phone.Run("type Search");
            phone.Run("tap Settings.png");
            phone.Run("tap Z-A");
            screen = phone.Run("tap Close");
            Assert.True(screen.IndexOf("Stacking echoes") < screen.IndexOf("Smoothie effects") && screen.IndexOf("Smoothie effects") < screen.IndexOf("Rupee farming"));
        }
    }
}
