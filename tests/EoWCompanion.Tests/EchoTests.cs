/*
 * Drives the echo checklist through the phone's text commands and checks its screen text. Marking
 * echoes done updates the "NN / 13" counter, survives a restart and changes an echo's map style
 * from echo to echo_done. A group switch marks a whole category only after Yes in a confirmation
 * dialog. The settings can hide done echoes or flatten the grouped list, and every test reaches
 * the list through OpenEchoes.
 */
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class EchoTests
    {
        /// <summary>
        /// Switches in the echo list are labelled with each echo's description, so toggle commands
        /// and assertions address echoes by these texts.
        /// </summary>
        private const string Octorok = "Spits rocks at enemies from the water.";
        private const string Trampoline = "Bounces you up high.";
        private const string Crow = "Harmless bird that greets people in the morning.";

        [Fact]
        public void EchoesMarkedDoneAreCountedSurviveARestartAndShowDoneOnTheMap()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("tap Download");
            // Waiting for a map feature makes sure the download finished and the map is drawn
            // before the menu is opened.
            phone.WaitFor("feature: Octoroks | echo |");
            OpenEchoes(phone);
            Assert.Contains("item: Objects | [switch Objects: off]", phone.Screen());
            Assert.Contains("text: 00 / 13", phone.Screen());

            phone.Run("toggle " + Octorok);
            phone.Run("toggle " + Crow);
            // The counter may update after Run returns, hence WaitFor; two marked echoes give 02 /
            // 13, padded to two digits.
            Assert.Contains("text: 02 / 13", phone.WaitFor("02 / 13"));

            phone.Restart();
            // After the restart, the two marked echoes render as echo_done while an untouched one
            // keeps echo, so the map reads the stored state.
            var map = phone.WaitFor("feature: Octoroks | echo_done |");
            Assert.Contains("feature: Crow | echo_done |", map);
            Assert.Contains("feature: Boulder | echo |", map);

            var echoes = OpenEchoes(phone).Screen();
            Assert.Contains("text: 02 / 13", echoes);
            Assert.Contains($"[switch {Octorok}: on]", echoes);
            Assert.Contains($"[switch {Crow}: on]", echoes);
            Assert.Contains($"[switch {Trampoline}: off]", echoes);
        }

        [Fact]
        public void TheGroupSwitchMarksTheWholeGroupOnlyWhenTheUserSaysYes()
        {
            using var phone = OpenEchoes(TestApp.StartFresh());

            // Toggling a group first asks for confirmation; No leaves its switch off and the
            // counter at zero.
            Assert.Contains("dialog Confirm: Are you sure?", phone.Run("toggle Objects"));
            Assert.Contains("item: Objects | [switch Objects: off]", phone.Run("answer No"));
            Assert.Contains("text: 00 / 13", phone.Screen());

            phone.Run("toggle Objects");
            phone.Run("answer Yes");
            // Yes marks the five object echoes, hence 05 / 13, and leaves the enemy group's switch
            // off.
            var echoes = phone.WaitFor("05 / 13");
            Assert.Contains("[switch Bounces you up high.: on]", echoes);
            Assert.Contains("item: Monsters | [switch Monsters: off]", echoes);
        }

        [Fact]
        public void TheSettingsHideDoneEchoesAndUngroupTheList()
        {
            using var phone = OpenEchoes(TestApp.StartFresh());
            phone.Run("toggle " + Octorok);
            phone.WaitFor("01 / 13");

            phone.Run("tap SettingsButton");
            // The Not done filter hides the marked echo while the unmarked ones stay listed.
            var undone = phone.Run("tap Not done");
            Assert.DoesNotContain(Octorok, undone);
            Assert.Contains(Trampoline, undone);

            // Turning Group entries off removes the category header rows but keeps the entries
            // themselves.
            var flat = phone.Run("toggle Group entries");
            Assert.DoesNotContain("item: Objects", flat);
            Assert.Contains(Trampoline, flat);
        }

        /// <summary>
        /// Opens the echo list from the side menu and returns the same phone, so a fresh start and
        /// the navigation can be chained in one using statement.
        /// </summary>
        private static Phone OpenEchoes(Phone phone)
        {
            phone.Run("menu");
            phone.Run("tap Echoes");
            return phone;
        }
    }
}
