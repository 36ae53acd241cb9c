/*
 * Opens Help on a fresh phone and checks its two paths. An action sheet pointing to the FAQ keeps
 * coming back until the FAQ has been opened once. The mail contact puts an eight-character ID in
 * the subject, which the test uses to look up what the phone's test server received. MailTicket
 * pulls that ID from the screen text, and with the extended report unchecked no request may arrive
 * under the new ID.
 */
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class HelpTests
    {
        private static Phone OpenHelp()
        {
            var phone = TestApp.StartFresh();
            phone.Run("menu");
            phone.Run("tap Help");
            return phone;
        }

        [Fact]
        public void TheFirstOpenAsksAboutTheFaqUntilItWasOpened()
        {
            using var phone = OpenHelp();
            // The first open shows an action sheet offering the FAQ before any contact options.
            Assert.Contains("dialog ActionSheet: Help | Most questions are answered in the FAQ. Do you want to open it? [Open FAQ | I still need help]", phone.Screen());
            phone.Run("answer I still need help");
            phone.Run("menu");
            phone.Run("tap Information");
            phone.Run("menu");
            Assert.Contains("dialog ActionSheet", phone.Run("tap Help"));

            // Only opening the FAQ clears the prompt, and this survives a restart: Help then opens
            // straight to the contact options.
            Assert.Contains("phone: Browser: https://helpdesk.example/faq", phone.Run("answer Open FAQ"));
            phone.Restart();
            phone.Run("menu");
            var help = phone.Run("tap Help");
            Assert.Contains("text: Mail", help);
            Assert.DoesNotContain("dialog", help);
        }

        [Fact]
        public void MailNamesTheVersionAndATicket_WhoseSupportDataIsUploadedOnlyWhenTheExtendedReportIsOn()
        {
            using var phone = OpenHelp();
            phone.Run("answer I still need help");
            var ticket = MailTicket(phone.Run("tap Mail"));
            // The uploaded request is looked up under the same ID that the mail subject carries.
            var request = Phone.Server.SupportRequests[ticket];
            Assert.Equal("Mail", (string)request.Data["ContactType"]);
            // The logs arrive as a zip archive held in memory, and at least one of its entries
            // must be a JSON file.
            using (var zip = new ZipArchive(new MemoryStream(request.Logs)))
                Assert.Contains(zip.Entries, e => e.Name.EndsWith(".json"));

            // Tapping the label clears the extended report checkbox.
            Assert.Contains("checkbox UploadCheckBox: unchecked", phone.Run("tap Send an extended report"));
            ticket = MailTicket(phone.Run("tap Mail"));
            // With the box cleared, a new mail still gets an ID, but no request is stored under
            // it.
            Assert.False(Phone.Server.SupportRequests.ContainsKey(ticket));
        }

        // The ticket ID in the subject of the mail the app asked the phone to compose.
        private static string MailTicket(string screen)
        {
            // The pattern fixes the whole subject: app name and version in parentheses, OS after a
            // dash, then eight uppercase letters or digits in brackets, captured as group 1.
            var mail = Regex.Match(screen, @"phone: Email to support@helpdesk\.example: EoW Companion \(1\.0\.0\) - Android 11 - \[([A-Z0-9]{8})\]");
            // Passing the screen as the message shows the actual output when no mail line matches.
            Assert.True(mail.Success, screen);
            return mail.Groups[1].Value;
        }
    }
}
