/*
 * Exercises the settings page: language, app icon, save slot, mode, deleting progress and markers,
 * copying progress between modes, and moving progress to another phone by sync ID or exported
 * file. Ticks are made in the checklist and read back from it, so a checkbox state and the count
 * out of five show which mode or slot holds them. OpenSettings and OpenChecklist go through the
 * menu each time, and Choose opens settings, taps an entry and answers its action sheet in one
 * call. The two-phone tests start a second fresh phone, so anything that phone shows must arrive
 * through the sync ID or the exported file.
 */
using System.IO;
using System.Text.RegularExpressions;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    // Settings (menu → Settings) and the pages it opens; progress is shown by the checklist's first tab (heart pieces).
    public class SettingsTests
    {
        /// <summary>
        /// Two entries on the checklist's first tab, used as the ticks whose state the tests read
        /// back.
        /// </summary>
        private const string Ledge = "On a ledge above the Suthorn Forest; stack beds to climb up.";
        private const string Rift = "Inside the rift in the Suthorn Forest.";

        /// <summary>
        /// Returns the screen text after tapping Settings, so callers can assert on it directly.
        /// </summary>
        private static string OpenSettings(Phone phone)
        {
            phone.Run("menu");
            return phone.Run("tap Settings");
        }

        private static string OpenChecklist(Phone phone)
        {
            phone.Run("menu");
            return phone.Run("tap Checklist");
        }

        // Settings → TITLE, then the choice CHOICE of its action sheet.
        private static string Choose(Phone phone, string title, string choice)
        {
            OpenSettings(phone);
            phone.Run("tap " + title);
            return phone.Run("answer " + choice);
        }

        [Fact]
        public void LanguageSwitchSetsTheCultureAndKeepsIt()
        {
            using var phone = TestApp.StartFresh();
            Assert.Contains("text: English", OpenSettings(phone));
            // The action sheet lists every language, marks the partial ones and puts Cancel last.
            Assert.Contains("[English | Deutsch [partial] | français [partial] | Cancel]", phone.Run("tap Language"));

            var screen = phone.Run("answer Deutsch [partial]");
            Assert.Contains("text: Deutsch (partial)", screen);
            // German formatting puts a space before the percent sign, so 100 % shows the culture
            // is in use, while Column width stays English because the translation is partial.
            Assert.Contains("text: 100 %", screen);
            Assert.Contains("text: Column width", screen);

            // After a restart the chosen language is still set, so it was stored.
            phone.Restart();
            Assert.Contains("text: Deutsch (partial)", OpenSettings(phone));
        }

        [Fact]
        public void AppIconEnablesItsLauncherAlias()
        {
            using var phone = TestApp.StartFresh();
            OpenSettings(phone);
            Assert.Contains("[Default | Link | Cancel]", phone.Run("tap App icon"));
            // Choosing the Link icon enables the launcher alias component whose name ends in Link.
            Assert.Contains("phone: Component enabled: com.ZalvaVex.EoWCompanion.SplashScreen.Link", phone.Run("answer Link"));
        }

        [Fact]
        public void SaveSlotKeepsItsOwnTicks()
        {
            using var phone = TestApp.StartFresh();
            OpenChecklist(phone);
            phone.Run("toggle " + Ledge);

            // Slot 2 starts empty, with the slot 1 tick absent and a count of 0 / 5; switching
            // back to slot 1 shows that tick again.
            Assert.Contains("text: Slot 2", Choose(phone, "Save slot", "Slot 2"));
            var screen = OpenChecklist(phone);
            Assert.Contains("text: 0 / 5", screen);
            Assert.Contains("[checkbox " + Ledge + ": unchecked]", screen);

            Choose(phone, "Save slot", "Slot 1");
            Assert.Contains("[checkbox " + Ledge + ": checked]", OpenChecklist(phone));
        }

        // Deleting the checklist's progress empties it for the active mode and slot only, once confirmed.
        [Fact]
        public void DeleteProgressEmptiesTheChecklistOfTheActiveMode()
        {
            using var phone = TestApp.StartFresh();
            OpenChecklist(phone);
            phone.Run("toggle " + Ledge);
            // Normal mode holds the Ledge tick and Hero mode the Rift tick, so deleting in Hero
            // can be told apart from deleting everywhere.
            Choose(phone, "Mode", "Hero mode");
            OpenChecklist(phone);
            phone.Run("toggle " + Rift);

            OpenSettings(phone);
            Assert.Contains("[Delete checklist progress | Delete all | Cancel]", phone.Run("tap Delete progress"));
            phone.Run("answer Delete checklist progress");
            // Answering No to the confirmation leaves the Rift tick in place.
            phone.Run("answer No");
            Assert.Contains("[checkbox " + Rift + ": checked]", OpenChecklist(phone));

            Choose(phone, "Delete progress", "Delete checklist progress");
            phone.Run("answer Yes");
            // After Yes, Hero mode reads 0 / 5, while Normal keeps its Ledge tick and 1 / 5.
            Assert.Contains("text: 0 / 5", OpenChecklist(phone));

            Choose(phone, "Mode", "Normal");
            var screen = OpenChecklist(phone);
            Assert.Contains("[checkbox " + Ledge + ": checked]", screen);
            Assert.Contains("text: 1 / 5", screen);
        }

        [Fact]
        public void DeleteUserMarkersRemovesThemFromTheMap()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("tap Download");
            // Waiting for a heart piece feature makes sure the map is loaded before markers are
            // added.
            phone.WaitFor("feature: Heart Piece");
            foreach (var colour in new[] { "red", "blue" })
            {
                phone.Run("tap AddUserMarker.png");
                phone.Run($"tap usermarker_{colour}.png");
                // Each pass picks a colour and places the marker by tapping the map, leaving one
                // red and one blue marker.
                phone.Run("tap eow-hyrule");
            }

            OpenSettings(phone);
            // The sheet names one entry per placed marker before Delete all, and deleting the red
            // one leaves the blue one on the map.
            Assert.Contains("[Red marker | Blue marker | Delete all | Cancel]", phone.Run("tap Delete user markers"));
            phone.Run("answer Red marker");
            phone.Run("menu");
            var map = phone.Run("tap Map");
            Assert.DoesNotContain("usermarker_red", map);
            Assert.Contains("feature: Blue marker | usermarker_blue", map);

            Choose(phone, "Delete user markers", "Delete all");
            phone.Run("menu");
            Assert.DoesNotContain("usermarker_", phone.Run("tap Map"));
        }

        [Fact]
        public void ModeSaveSyncCopiesTheTicksToTheOtherMode()
        {
            using var phone = TestApp.StartFresh();
            OpenChecklist(phone);
            phone.Run("toggle " + Ledge);
            Choose(phone, "Mode", "Hero mode");
            Assert.Contains("[checkbox " + Ledge + ": unchecked]", OpenChecklist(phone));
            Choose(phone, "Mode", "Normal");

            var screen = phone.Run("tap Copy progress between modes");
            // The pickers open with the active mode, Normal, as the first and Hero mode as the
            // second.
            Assert.Contains("picker: \"Normal\" [Normal | Hero mode]", screen);
            Assert.Contains("picker: \"Hero mode\" [Normal | Hero mode]", screen);
            // Copy asks with a message that names the mode being replaced and the source; Yes
            // returns to settings.
            Assert.Contains("The progress of \"Hero mode\" is replaced by the progress of \"Normal\"", phone.Run("tap Copy"));
            Assert.Contains("(SettingsPage)", phone.Run("answer Yes"));

            Choose(phone, "Mode", "Hero mode");
            Assert.Contains("[checkbox " + Ledge + ": checked]", OpenChecklist(phone));
        }

        // a move onto the same mode keeps its ticks; one of a mode without progress leaves it as it is
        [Fact]
        public void ModeSaveSyncMoveOntoTheSameModeKeepsItsTicks()
        {
            using var phone = TestApp.StartFresh();
            Choose(phone, "Mode", "Hero mode");
            OpenChecklist(phone);
            phone.Run("toggle " + Ledge);
            Choose(phone, "Mode", "Normal");

            phone.Run("tap Copy progress between modes");
            // Tapping Hero mode sets the first picker, so both pickers now read Hero mode and no
            // Normal picker is left.
            Assert.DoesNotContain("picker: \"Normal\"", phone.Run("tap Hero mode"));
            phone.Run("tap Move");
            Assert.Contains("(SettingsPage)", phone.Run("answer Yes"));
            Choose(phone, "Mode", "Hero mode");
            Assert.Contains("[checkbox " + Ledge + ": checked]", OpenChecklist(phone));

            OpenSettings(phone);
            phone.Run("tap Copy progress between modes");
            phone.Run("tap Normal");
            phone.Run("tap Move");
            Assert.Contains("(SettingsPage)", phone.Run("answer Yes"));
        }

        [Fact]
        public void CrossPlatformUploadGivesAnIdThatAnotherPhoneDownloads()
        {
            string id;
            using (var phone = TestApp.StartFresh())
            {
                OpenChecklist(phone);
                phone.Run("toggle " + Ledge);
                OpenSettings(phone);
                // Keep screen on is switched too, so the download can be checked for carrying
                // settings and not only ticks.
                phone.Run("toggle Keep screen on");
                phone.Run("tap Cross platform sync");
                // The sync ID is read from the upload's message, and the pattern accepts capitals,
                // digits and dashes.
                id = Regex.Match(phone.Run("tap Upload"), "Keep track of your sync ID: ([A-Z0-9-]+)").Groups[1].Value;
                Assert.Contains("(SettingsPage)", phone.Run("answer OK"));
            }

            // the other phone has a tick of its own: the download asks first, then replaces it
            using (var phone = TestApp.StartFresh())
            {
                OpenChecklist(phone);
                phone.Run("toggle " + Rift);
                Assert.Contains("switch Keep screen on: off", OpenSettings(phone));
                phone.Run("tap Cross platform sync");
                // An ID as short as ab-12 leaves Download disabled.
                Assert.Contains("button: Download (disabled)", phone.Run("type \"Sync ID\" ab-12"));
                phone.Run("type \"Sync ID\" zzzzz99999");
                Assert.Contains("dialog Confirm", phone.Run("tap Download"));
                // The lowercase zzzzz99999 comes back as ZZZZZ-99999, upper-cased and with a dash
                // after five characters, and the app reports that nothing is stored under it.
                Assert.Contains("No progress data is stored under the ID ZZZZZ-99999.", phone.Run("answer Yes"));
                phone.Run("answer OK");

                // The real ID is typed in lowercase, which works because typed IDs are upper-cased
                // as shown above.
                phone.Run("type \"Sync ID\" " + id.ToLowerInvariant());
                phone.Run("tap Download");
                Assert.Contains("Your progress has been restored.", phone.Run("answer Yes"));
                // The download turns Keep screen on back on, and the checklist then holds the
                // uploaded Ledge tick while the local Rift tick is gone.
                Assert.Contains("switch Keep screen on: on", phone.Run("answer OK"));
                var screen = OpenChecklist(phone);
                Assert.Contains("[checkbox " + Ledge + ": checked]", screen);
                Assert.Contains("[checkbox " + Rift + ": unchecked]", screen);
            }
        }

        [Fact]
        public void ExportThenImportOnAnotherPhoneBringsTheTicksAndSettings()
        {
            string file;
            using (var phone = TestApp.StartFresh())
            {
                OpenChecklist(phone);
                phone.Run("toggle " + Ledge);
                OpenSettings(phone);
                phone.Run("toggle Keep screen on");
                phone.Run("tap Export / import");
                // The exported file's path is taken from the share line that the phone reports.
                file = Regex.Match(phone.Run("tap Export"), @"phone: Share file: Export progress \| (\S+)").Groups[1].Value;
            }

            using (var phone = TestApp.StartFresh())
            {
                // A plain text file in the second phone's data folder is not an export, so
                // importing it must end in an error alert.
                var notExported = Path.Combine(phone.DataDirectory, "notes.txt");
                File.WriteAllText(notExported, "no progress");
                OpenSettings(phone);
                phone.Run("tap Export / import");
                Assert.Contains("pick a file: Import progress", phone.Run("tap Import"));
                Assert.Contains("dialog Alert: Error", phone.Run("answer " + notExported));
                phone.Run("answer OK");

                phone.Run("tap Import");
                // Importing the real file returns straight to settings with the setting and the
                // tick applied.
                var screen = phone.Run("answer " + file);
                Assert.Contains("(SettingsPage)", screen);
                Assert.Contains("switch Keep screen on: on", screen);
                Assert.Contains("[checkbox " + Ledge + ": checked]", OpenChecklist(phone));
            }
        }
    }
}
