/*
 * Exercises the purchase pages, using Phone.Call on the billing plugin's SetPurchaseForTests hook
 * to put a purchase, with an optional state, in the store, so restore paths run without a real
 * store. Unbought pages show as locked in the menu and open the purchase tabs. A cancelled buy or
 * a pending purchase leaves them locked even after a restart, while a restored or redeemed one is
 * reported. The tip form checks sponsor mail and name, and the subscription tab's server info is
 * not shown again after a restart.
 */
using System;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class PurchasingTests
    {
        /// <summary>
        /// Type name handed to Phone.Call to reach the billing plugin's test setter.
        /// </summary>
        private const string Billing = "Plugin.InAppBilling.CrossInAppBilling";

        private static Phone OpenPurchases()
        {
            var phone = TestApp.StartFresh();
            phone.Run("menu");
            phone.Run("tap Purchases");
            return phone;
        }

        [Fact]
        public void RestoredPurchaseUnlocksItsPageInTheMenu()
        {
            using var phone = TestApp.StartFresh();
            // Unlocking one product lifts the lock only from its own menu entry, while other pages
            // keep the lock mark.
            TestApp.Unlock(phone, "automatons");

            var menu = phone.Run("menu");
            Assert.Contains("item: [image: Automatons.png] | Automatons\n", menu);
            Assert.Contains("Smoothie recipes | 🔒 Locked", menu);
        }

        [Fact]
        public void UnpaidPurchaseLeavesEverythingLocked()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            var purchases = phone.Run("tap Automatons");
            // A locked menu entry opens the purchase pages on the Subscriptions tab.
            Assert.Contains("tabs: [Subscriptions] | Unlocks | Tips | Redeem code", purchases);
            Assert.Contains("text: €0.99 / Monthly", purchases);
            Assert.Contains("text: Automatons\ntext: Unlocks the automatons page with the required echoes and items.\ntext: €0.99\nbutton: Buy", phone.Run("tap Unlocks"));

            // With no purchase set in the store, buying ends as cancelled and nothing is unlocked.
            Assert.Contains("dialog Alert: Error | The purchase was cancelled: no payment was made.", phone.Run("tap Buy"));
            phone.Run("answer OK");
            // a purchase whose payment is pending is not restored
            phone.Call(Billing, "SetPurchaseForTests", "com.zalvavex.eowcompanion.automatons", "PaymentPending");
            // Restore finds no completed purchase and reports that nothing was found.
            Assert.Contains("dialog Alert: Error | No purchases were found to restore.", phone.Run("tap Restore purchases"));
            phone.Run("answer OK");

            Assert.Contains("Automatons | 🔒 Locked", phone.Run("menu"));
            // The lock is checked again after a restart, so nothing about the unlock was stored
            // either.
            phone.Restart();
            Assert.Contains("Automatons | 🔒 Locked", phone.Run("menu"));
        }

        [Fact]
        public void TipFormChecksMailAndNameOfASponsorBeforeAnyPurchase()
        {
            using var phone = OpenPurchases();
            phone.Run("tap Tips");
            // An invalid mail and a one-letter name, which are checked only once the sponsor box
            // is ticked.
            phone.Run("type Name A");
            phone.Run("type Mail x");
            // not listed as a sponsor: nothing is checked, the store answers
            Assert.Contains("dialog Alert: Error | The purchase was cancelled: no payment was made.", phone.Run("tap Buy"));
            phone.Run("answer OK");

            Assert.Contains("checkbox SponsorCheckbox: checked", phone.Run("tap List me as a sponsor"));
            // With both fields filled, the bad mail is reported first.
            Assert.Contains("dialog Alert: Error | Please enter a valid mail address.", phone.Run("tap Buy"));
            phone.Run("answer OK");
            phone.Run("type Mail a@example.com");
            // With a valid mail, the one-letter name is rejected next.
            Assert.Contains("dialog Alert: Error | Please enter a name.", phone.Run("tap Buy"));
        }

        [Fact]
        public void RedeemCodeOpensTheStoresRedeemPageThenRestores()
        {
            using var phone = OpenPurchases();
            phone.Run("tap Redeem code");
            // The code is shown in upper case with the hyphen removed.
            Assert.Contains("entry Code: \"ABCD1234\"", phone.Run("type Code abcd-1234"));
            // Redeem hands the cleaned code to the store's redeem page in the browser.
            Assert.Contains("phone: Browser: https://play.google.com/redeem?code=ABCD1234", phone.Run("tap Redeem"));

            // the store redeems the code; back on the tab, the app restores
            phone.Call(Billing, "SetPurchaseForTests", "com.zalvavex.eowcompanion.speedrun");
            phone.Run("tap Unlocks");
            // Going back to the Redeem code tab triggers a restore, which now finds the purchase
            // set above.
            Assert.Contains("dialog Alert: State | Your purchases have been restored.", phone.Run("tap Redeem code"));
            // OK closes the alert, and no further dialog follows.
            Assert.DoesNotContain("dialog", phone.Run("answer OK"));
        }

        [Fact]
        public void SubscriptionTabShowsItsTermsAndOnceTheServersTabInfo()
        {
            using var phone = OpenPurchases();
            var terms = phone.Run("tap Tap here for the subscription terms");
            Assert.Contains("text: Subscription terms The subscription unlocks every page of EoW Companion", terms);
            Assert.Contains("button: Privacy policy\nbutton: Cancel", terms);
            // Cancel closes the terms.
            Assert.DoesNotContain("Subscription terms", phone.Run("tap Cancel"));

            // The server's info text can take a while to arrive, so this waits up to ten seconds.
            phone.WaitFor("text: New: subscriptions", TimeSpan.FromSeconds(10));
            phone.Restart();
            phone.Run("menu");
            phone.Run("tap Purchases");
            // A fixed pause gives the info time to arrive; its absence after the restart shows it
            // was remembered as shown.
            System.Threading.Thread.Sleep(4000);
            Assert.DoesNotContain("New: subscriptions", phone.Screen());
        }
    }
}
