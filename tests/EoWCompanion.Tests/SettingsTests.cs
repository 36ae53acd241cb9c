using System.IO;
using System.Text.RegularExpressions;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class SettingsTests
    {
        private static string OpenSettings(Phone phone)
        {
            phone.Run("menu");
            return phone.Run("tap Settings");
        }

        [Fact]
        public void LanguageSwitchSetsTheCultureAndKeepsIt()
        {
            using var phone = TestApp.StartFresh();
            Assert.Contains("text: English", OpenSettings(phone));
            Assert.Contains("[English | Deutsch [partial] | français [partial] | Cancel]", phone.Run("tap Language"));

            var screen = phone.Run("answer Deutsch [partial]");
            Assert.Contains("text: Deutsch (partial)", screen);
            Assert.Contains("text: 100 %", screen);
            Assert.Contains("text: Column width", screen);

            phone.Restart();
            Assert.Contains("text: Deutsch (partial)", OpenSettings(phone));
        }

        [Fact]
        public void AppIconEnablesItsLauncherAlias()
        {
            using var phone = TestApp.StartFresh();
            OpenSettings(phone);
            Assert.Contains("[Default | Link | Cancel]", phone.Run("tap App icon"));
            Assert.Contains("phone: Component enabled: com.ZalvaVex.EoWCompanion.SplashScreen.Link", phone.Run("answer Link"));
        }

        [Fact]
        public void CrossPlatformUploadGivesAnIdThatAnotherPhoneDownloads()
        {
            string id;
            using (var phone = TestApp.StartFresh())
            {
                OpenSettings(phone);
                phone.Run("toggle Keep screen on");
                phone.Run("tap Cross platform sync");
                id = Regex.Match(phone.Run("tap Upload"), "Keep track of your sync ID: ([A-Z0-9-]+)").Groups[1].Value;
                Assert.Contains("(SettingsPage)", phone.Run("answer OK"));
            }

            using (var phone = TestApp.StartFresh())
            {
                Assert.Contains("switch Keep screen on: off", OpenSettings(phone));
                phone.Run("tap Cross platform sync");
                Assert.Contains("button: Download (disabled)", phone.Run("type \"Sync ID\" ab-12"));
                phone.Run("type \"Sync ID\" zzzzz99999");
                Assert.Contains("No progress data is stored under the ID ZZZZZ-99999.", phone.Run("tap Download"));
                phone.Run("answer OK");

                phone.Run("type \"Sync ID\" " + id.ToLowerInvariant());
                Assert.Contains("Your progress has been restored.", phone.Run("tap Download"));
                Assert.Contains("switch Keep screen on: on", phone.Run("answer OK"));
            }
        }

        [Fact]
        public void ExportThenImportOnAnotherPhoneBringsTheSettings()
        {
            string file;
            using (var phone = TestApp.StartFresh())
            {
                OpenSettings(phone);
                phone.Run("toggle Keep screen on");
                phone.Run("tap Mode");
                phone.Run("answer Hero mode");
                phone.Run("tap Export / import");
                file = Regex.Match(phone.Run("tap Export"), @"phone: Share file: Export progress \| (\S+)").Groups[1].Value;
            }

            using (var phone = TestApp.StartFresh())
            {
                var notExported = Path.Combine(phone.DataDirectory, "notes.txt");
                File.WriteAllText(notExported, "no progress");
                OpenSettings(phone);
                phone.Run("tap Export / import");
                Assert.Contains("pick a file: Import progress", phone.Run("tap Import"));
                Assert.Contains("dialog Alert: Error", phone.Run("answer " + notExported));
                phone.Run("answer OK");

                phone.Run("tap Import");
                var screen = phone.Run("answer " + file);
                Assert.Contains("(SettingsPage)", screen);
                Assert.Contains("switch Keep screen on: on", screen);
                Assert.Contains("text: Hero mode", screen);
            }
        }
    }
}
