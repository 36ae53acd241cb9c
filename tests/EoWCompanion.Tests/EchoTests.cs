using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class EchoTests
    {
        private const string Octorok = "Spits rocks at enemies from the water.";
        private const string Trampoline = "Bounces you up high.";

        [Fact]
        public void EchoesMarkedDoneAreCountedAndSurviveARestart()
        {
            using var phone = OpenEchoes(TestApp.StartFresh());
            Assert.Contains("item: Objects | [switch Objects: off]", phone.Screen());
            Assert.Contains("text: 00 / 13", phone.Screen());

            phone.Run("toggle " + Octorok);
            phone.Run("toggle " + Trampoline);
            Assert.Contains("text: 02 / 13", phone.WaitFor("02 / 13"));

            phone.Restart();
            var echoes = OpenEchoes(phone).Screen();
            Assert.Contains("text: 02 / 13", echoes);
            Assert.Contains($"[switch {Octorok}: on]", echoes);
            Assert.Contains($"[switch {Trampoline}: on]", echoes);
            Assert.Contains("[switch Ancient stone Guardian. Useful for making new paths.: off]", echoes);
        }

        [Fact]
        public void TheGroupSwitchMarksTheWholeGroupOnlyWhenTheUserSaysYes()
        {
            using var phone = OpenEchoes(TestApp.StartFresh());

            Assert.Contains("dialog Confirm: Are you sure?", phone.Run("toggle Objects"));
            Assert.Contains("item: Objects | [switch Objects: off]", phone.Run("answer No"));
            Assert.Contains("text: 00 / 13", phone.Screen());

            phone.Run("toggle Objects");
            phone.Run("answer Yes");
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
            var undone = phone.Run("tap Not done");
            Assert.DoesNotContain(Octorok, undone);
            Assert.Contains(Trampoline, undone);

            var flat = phone.Run("toggle Group entries");
            Assert.DoesNotContain("item: Objects", flat);
            Assert.Contains(Trampoline, flat);
        }

        private static Phone OpenEchoes(Phone phone)
        {
            phone.Run("menu");
            phone.Run("tap Echoes");
            return phone;
        }
    }
}
