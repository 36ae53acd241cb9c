/*
 * Drives the app's checklist on a simulated phone and checks what it shows. Each test starts a
 * fresh app through TestApp.StartFresh, sends text commands such as tap, toggle, type and answer
 * through Run, and asserts on the screen text that Run, WaitFor and Screen return: tab rows with
 * the selected tab in brackets, items, switches, checkboxes and counters. Restart is used to check
 * that ticks come back from the stored progress. OpenChecklist is the shared way into the
 * checklist.
 */
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    // The checklist (menu → Checklist): a tab per display group of the content, ticks kept in the progress.
    public class ChecklistTests
    {
        /// <summary>
        /// Ledge and Rift both mention the Suthorn Forest and River does not, which the search test
        /// relies on; all three are heart-piece entries.
        /// </summary>
        private const string Ledge = "On a ledge above the Suthorn Forest; stack beds to climb up.";
        private const string River = "In the river east of Hyrule Castle Town; block the current with a water block.";
        private const string Rift = "Inside the rift in the Suthorn Forest.";

        /// <summary>
        /// Returns the same phone so that setup can chain, as in
        /// OpenChecklist(TestApp.StartFresh()).
        /// </summary>
        private static Phone OpenChecklist(Phone phone)
        {
            phone.Run("menu");
            phone.Run("tap Checklist");
            return phone;
        }

        [Fact]
        public void TicksPersistAcrossARestartAndShowOnTheMap()
        {
            using var phone = TestApp.StartFresh();
            // Waiting for a heart-piece feature makes sure the downloaded content is there before
            // the checklist counts it.
            phone.Run("tap Download");
            phone.WaitFor("feature: Heart Piece | heart-piece |");
            var screen = OpenChecklist(phone).Screen();
            Assert.Contains("tabs: [Heart pieces] | Might crystals | Quests | Echoes | More", screen);
            // The content holds five heart pieces, none ticked at the start.
            Assert.Contains("text: 0 / 5", screen);

            // Ledge is ticked directly and River after tapping its entry; both count, and 2 of 5
            // gives 40.00%.
            phone.Run("toggle " + Ledge);
            phone.Run("tap " + River);
            screen = phone.Run("toggle " + River);
            Assert.Contains("switch " + River + ": on", screen);
            Assert.Contains("text: 2 / 5", screen);
            Assert.Contains("text: 40.00%", screen);

            // After the restart the counter and both ticks must come back from the stored
            // progress, while Rift stays unchecked.
            phone.Restart();
            screen = OpenChecklist(phone).Screen();
            Assert.Contains("text: 2 / 5", screen);
            Assert.Contains("[checkbox " + Ledge + ": checked]", screen);
            Assert.Contains("[checkbox " + River + ": checked]", screen);
            Assert.Contains("[checkbox " + Rift + ": unchecked]", screen);

            phone.Run("menu");
            phone.Run("tap Map");
            // On the map a ticked heart piece uses the heart-piece_done icon and an unticked one
            // keeps heart-piece.
            screen = phone.WaitFor("heart-piece_done");
            Assert.Contains("feature: Heart Piece | heart-piece_done | -4200000, -1500000", screen);
            Assert.Contains("feature: Heart Piece | heart-piece_done | 1200000, -2500000", screen);
            Assert.Contains("feature: Heart Piece | heart-piece | 1500000, 3000000", screen);
        }

        // The map popup's checklist button opens the entry's display group, here through the More tab.
        [Fact]
        public void MapEntryOpensItsChecklistTab()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("tap Download");
            phone.WaitFor("feature: Climbing Band");
            phone.Run("tap Climbing Band");
            phone.Run("tap In a chest on top of the cliffs of Eldin.");
            var screen = phone.Run("tap Checklist.png");
            // Treasures has no tab of its own, so it appears selected in the fifth place, where
            // More is otherwise shown.
            Assert.Contains("tabs: Heart pieces | Might crystals | Quests | Echoes | [Treasures]", screen);
            Assert.Contains("item: Climbing Band | In a chest on top of the cliffs of Eldin.", screen);
        }

        [Fact]
        public void SearchFiltersTheActiveTab()
        {
            using var phone = OpenChecklist(TestApp.StartFresh());
            // Both remaining entries contain Suthorn Forest; River, which does not, is filtered
            // out.
            var screen = phone.Run("type Search forest");
            Assert.Contains(Ledge, screen);
            Assert.Contains(Rift, screen);
            Assert.DoesNotContain(River, screen);

            // A term that matches nothing empties the list, and an empty search brings every entry
            // back.
            Assert.DoesNotContain("Heart Piece", phone.Run("type Search xyzzy"));
            Assert.Contains(River, phone.Run("type Search"));
        }

        [Fact]
        public void SettingsSortAndShowDoneEntriesUntilReset()
        {
            using var phone = OpenChecklist(TestApp.StartFresh());
            // River is ticked here so that the Done filter further down shows only River.
            phone.Run("toggle " + River);
            phone.Run("tap Settings.png");
            var screen = phone.Run("tap Z-A");
            // With Z-A the order puts River ahead of Ledge.
            Assert.True(screen.IndexOf(River) < screen.IndexOf(Ledge));

            phone.Run("tap Done");
            // With the Done filter only ticked River remains visible.
            screen = phone.Run("tap Close");
            Assert.Contains(River, screen);
            Assert.DoesNotContain(Ledge, screen);

            // Reopening the settings shows that the Done filter was kept; Reset then shows Ledge
            // again and puts it back ahead of River.
            Assert.Contains("segments: All | Not done | [Done]", phone.Run("tap Settings.png"));
            screen = phone.Run("tap Reset");
            Assert.True(screen.IndexOf(Ledge) >= 0 && screen.IndexOf(Ledge) < screen.IndexOf(River));
        }

        // A grouped tab: groups by region; its header ticks the whole group once confirmed; ungrouped on request.
        [Fact]
        public void GroupedTabTicksAGroupAndCanShowItUngrouped()
        {
            using var phone = OpenChecklist(TestApp.StartFresh());
            var screen = phone.Run("tap Might crystals");
            Assert.Contains("item: Eldin | [switch Eldin: off]", screen);
            // Three might crystals in all, grouped by region, each region a row with its own
            // switch.
            Assert.Contains("text: 0 / 3", screen);

            // Ticking a whole group first asks for confirmation; after Yes the count going from 0
            // to 2 shows Suthorn holds two of the three crystals.
            Assert.Contains("dialog", phone.Run("toggle Suthorn"));
            phone.Run("answer Yes");
            phone.WaitFor("text: 2 / 3");

            phone.Run("tap Settings.png");
            // With Group entries switched off the region rows disappear and single crystals are
            // listed instead.
            phone.Run("toggle Group entries");
            screen = phone.Run("tap Close");
            Assert.DoesNotContain("switch Eldin", screen);
            Assert.Contains("In a chest on a pillar near the Eldin Volcano trail.", screen);
        }

        [Fact]
        public void EntryPopupOpensItsGuide()
        {
            using var phone = OpenChecklist(TestApp.StartFresh());
            var screen = phone.Run("tap " + River);
            // The entry popup shows the region and the echo the entry requires.
            Assert.Contains("text: Hyrule Field", screen);
            Assert.Contains("text: Requires: Water Block", screen);
            Assert.Contains("phone: Browser: https://www.zeldadungeon.net/echoes-of-wisdom-walkthrough/pieces-of-heart/", phone.Run("tap Guides"));
            phone.Run("tap Close");

            // an entry without a guide: its guide button does nothing
            phone.Run("tap " + Ledge);
            // Ledge has no guide, so tapping Guides records no phone action and must not crash the
            // app.
            Assert.DoesNotContain("phone:", phone.Run("tap Guides"));
            Assert.DoesNotContain("crash", phone.Screen());
        }

        [Fact]
        public void MoreTabOpensTheOtherGroups()
        {
            using var phone = OpenChecklist(TestApp.StartFresh());
            var screen = phone.Run("tap More");
            // The More tab lists the groups without a tab of their own, each with its tick count.
            Assert.Contains("Treasures | 0 / 5", screen);
            Assert.Contains("Bosses | 0 / 1", screen);

            screen = phone.Run("tap Bosses");
            Assert.Contains("tabs: Heart pieces | Might crystals | Quests | Echoes | [Bosses]", screen);
            Assert.Contains("item: Mothula | The boss of the Suthorn Ruins. | [switch Mothula: off]", screen);
            phone.Run("toggle Mothula");

            // Going back to Heart pieces puts More back in the fifth place.
            Assert.Contains("tabs: [Heart pieces] | Might crystals | Quests | Echoes | More", phone.Run("tap Heart pieces"));

            // the tick counts on the More tab straight after a restart
            phone.Restart();
            // The Bosses count on More must reflect the tick straight after the restart, without
            // opening the Bosses group first.
            Assert.Contains("Bosses | 1 / 1", OpenChecklist(phone).Run("tap More"));
        }
    }
}
