/*
 * Checks the Information page and its share link, the developer link, the privacy policy reached
 * from the subscription terms, the online resources list and the image viewer opened from a map
 * entry. Actions handed to the phone appear as "phone:" lines in the screen text, which the tests
 * match. The share-link test runs the device program twice as separate processes on one data
 * folder to show that the personal ref stays the same between runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class InfoTests
    {
        /// <summary>
        /// Each call starts a fresh phone, so tests share no state, and then opens the named menu
        /// entry.
        /// </summary>
        private static Phone Open(string menuItem)
        {
            var phone = TestApp.StartFresh();
            phone.Run("menu");
            phone.Run("tap " + menuItem);
            return phone;
        }

        [Fact]
        public void InformationShowsTheVersion_AndShareAppCopiesThePhonesOwnLink()
        {
            using var phone = Open("Information");
            var info = phone.Screen();
            // The app name and version must directly follow the page header.
            Assert.Contains("page: Information (InformationPage)\ntext: EoW Companion\ntext: 1.0.0\n", info);
            Assert.Contains("button: Share app", info);
            // The entry for removing unlocks is not shown on this page.
            Assert.DoesNotContain("Remove IAP unlocks", info);

            // The link is captured from the entry's quoted text; ref= must be followed by 36 hex
            // digits and hyphens, the length of a GUID in its usual hyphenated form.
            var link = Regex.Match(phone.Run("tap Share app"), "entry Your personal link: \"(https://www\\.zalvavex\\.com/eowcompanion/share/\\?ref=[0-9a-f-]{36})\"").Groups[1].Value;
            // A newline is appended on both sides, so the clipboard line must end right after the
            // link and a longer value would not match.
            Assert.Contains("phone: Clipboard: " + link + "\n", phone.Run("tap Copy link") + "\n");
            // The share text has three fields separated by | before the same link.
            Assert.Contains("phone: Share text: EoW Companion | EoW Companion | EoW Companion | " + link, phone.Run("tap Share"));
        }

        [Fact]
        public void TheShareLinkStaysTheSameInTheNextRunOfThePhoneProgram()
        {
            // Both runs use this one data folder, so anything the app stores there is seen by the
            // second run.
            var data = TestApp.NewDataFolder();
            var link = ShareLinkOfARun(data);
            Assert.NotEmpty(link);
            // NotEmpty comes first because Match.Value is empty when nothing matched, and two
            // failed runs would otherwise compare equal.
            Assert.Equal(link, ShareLinkOfARun(data));
        }

        private static string ShareLinkOfARun(string data)
        {
            // Starts the device program as its own dotnet process rather than through Phone, so
            // each call is a genuinely new run.
            var start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Device.dll"), "--data", data })
                { RedirectStandardInput = true, RedirectStandardOutput = true };
            using var run = Process.Start(start);
            // Commands go in one per line, walking a fresh start to the share dialog and ending
            // with quit. Closing standard input marks the end of the commands so ReadToEnd can
            // complete.
            run.StandardInput.Write("tap Accept\ntap Save\nmenu\ntap Information\ntap Share app\nquit\n");
            run.StandardInput.Close();
            var output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            return Regex.Match(output, "ref=[0-9a-f-]{36}").Value;
        }

        [Fact]
        public void MoreFromTheDeveloperAsksThePhoneToOpenTheDeveloperPage()
        {
            using var phone = Open("Information");
            Assert.Contains("phone: Launcher: https://play.google.com/store/apps/developer?id=Example+Developer", phone.Run("tap More apps from the developer"));
        }

        [Fact]
        public void SubscriptionTermsOpenThePrivacyPolicy()
        {
            using var phone = Open("Purchases");
            phone.Run("tap Tap here for the subscription terms");
            var policy = phone.Run("tap Privacy policy");
            Assert.Contains("page: Privacy policy (LegalContentPage)", policy);
            Assert.Contains("text: Privacy Policy EoW Companion stores your progress", policy);
        }

        [Fact]
        public void OnlineResourcesListTheUsersLanguageFirst_AndASearchNarrowsThem()
        {
            using var phone = Open("Online resources");
            // The regex fixes the order: the English entries come first, then other languages.
            Assert.Matches("item: Zelda Dungeon walkthrough \\| en \\|.*\nitem: Zelda Wiki \\| en \\|.*\nitem: ZeldaEurope \\| de \\|.*\nitem: Puissance Zelda \\| fr \\|", phone.Screen());

            // The search narrows the list by name, and tapping a result hands its link to the
            // browser.
            var found = phone.Run("type Search wiki");
            Assert.Contains("item: Zelda Wiki", found);
            Assert.DoesNotContain("Zelda Dungeon", found);
            Assert.Contains("phone: Browser: https://zeldawiki.wiki/wiki/The_Legend_of_Zelda:_Echoes_of_Wisdom", phone.Run("tap Zelda Wiki"));
        }

        [Fact]
        public void AGuideLinkOpensTheImageViewer_WhichCloses()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("tap Download");
            phone.WaitFor("feature: Heart Piece");
            phone.Run("type Search Suthorn Ruins");
            phone.Run("type Search Heart Piece");

            var viewer = phone.Run("tap Guide.png");
            // The viewer shows a close button, then the guide image, then its caption, in that
            // order.
            Assert.Contains("page:  (ImageViewerPage)\nbutton: Close.png\nimage: Guide_Suthorn_Ruins.jpg\ntext: The east hall of the Suthorn Ruins", viewer);
            // Closing returns to the map page of the ruins that the searches moved to.
            Assert.Contains("page: Suthorn Ruins (MapPage)", phone.Run("tap Close.png"));
        }
    }
}
