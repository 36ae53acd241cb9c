/*
 * Checks the pushed-message history: messages sent with the phone's push command are listed newest
 * first, a pinned one moves to the top, one can be opened on its own page and deleted, and the
 * Messages menu entry exists only while a message is stored, also after a restart.
 */
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class PushTests
    {
        [Fact]
        public void PushedMessagesAreListedNewestFirst_PinnedOnTop_OpenedAndDeleted()
        {
            using var phone = TestApp.StartFresh();
            // With no messages stored, the menu has no Messages entry.
            Assert.DoesNotContain("| Messages", phone.Run("menu"));
            phone.Run("back");
            // Quotes make a title of more than one word; in the next push the first word is the
            // title and the rest of the line is the body.
            phone.Run("push \"Echo hunt\" Two new echoes were found in the Eldin region.");
            phone.Run("push Update The checklist now counts stamps.");

            phone.Run("menu");
            var history = phone.Run("tap Messages");
            // Newest first: the later push, Update, is listed above Echo hunt.
            Assert.Matches(@"item: Update \|[^\n]*\| The checklist now counts stamps\.[^\n]*\nitem: Echo hunt \|", history);

            // pin the older one: found by a search, then all shown again
            Assert.DoesNotContain("item: Update", phone.Run("type Search eldin"));
            // Pin acts on the single row the search left.
            phone.Run("tap Pin");
            // Clearing the search shows all messages again, with the pinned older one first and
            // marked by the pin image.
            Assert.Matches(@"item: Echo hunt \|[^\n]*\[image: Pin\.png\][^\n]*\nitem: Update \|", phone.Run("type Search"));

            var message = phone.Run("tap Update");
            Assert.Contains("page: Update (PushMessagePage)", message);
            Assert.Contains("text: The checklist now counts stamps.", message);
            phone.Run("back");

            // the top one (the pinned) is deleted; the last one gone, the menu drops the entry
            var rest = phone.Run("tap Delete");
            Assert.DoesNotContain("Echo hunt", rest);
            Assert.Contains("item: Update", rest);
            phone.Run("tap Delete");
            // Once the last message is deleted, the menu drops the Messages entry.
            Assert.DoesNotContain("| Messages", phone.Run("menu"));
        }

        [Fact]
        public void AStoredMessageKeepsTheMenuEntryAcrossARestart()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("push Welcome Thanks for using the app.");
            phone.Restart();
            // The one stored message keeps the entry in the menu after the restart.
            Assert.Contains("| Messages", phone.Run("menu"));
        }
    }
}
