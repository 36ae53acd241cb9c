/*
 * Checks that a fresh app shows the thank-you page on its fifth start, that its translate, share
 * and close actions work, and that it stays gone on the next start.
 */
using System;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class ThankYouTests
    {
        [Fact]
        public void ThankYouOnTheFifthStartSharesTranslatesClosesAndNeverComesBack()
        {
            using var phone = TestApp.StartFresh();
            // StartFresh counts as the first start, so four restarts make the fifth.
            for (var start = 2; start <= 5; start++)
                phone.Restart();

            phone.WaitFor("(ThankYouPage)");
            Assert.Contains("phone: Browser: https://docs.google.com/spreadsheets/d/", phone.Run("tap Help to translate"));
            Assert.Contains("(ShareAppPage)", phone.Run("tap Share app"));
            phone.Run("back");
            Assert.DoesNotContain("(ThankYouPage)", phone.Run("tap Close"));

            phone.Restart();
            // The pause gives the page time to show before the screen is read.
            System.Threading.Thread.Sleep(3000);
            Assert.DoesNotContain("(ThankYouPage)", phone.Screen());
        }
    }
}
