/*
 * Opens the guide list and checks its grouping and the three ways a guide opens. A local guide
 * opens in an in-app page with its resource texts filled in, a web guide asks the phone's browser
 * while the app stays on the list, and a locked guide leads to the purchase page.
 */
using Xunit;

namespace EoWCompanion.Tests
{
    public class GuideTests
    {
        [Fact]
        public void ALocalGuideOpensWithItsTitleAndItsResourceTextsFilledIn()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            var guides = phone.Run("tap Guides");
            // Guides are grouped by category in alphabetical order, and a locked guide carries a
            // lock emoji in its title.
            Assert.Matches("item: Bosses\n.*Boss: Mothula.*\nitem: Echoes\n.*Echo locations 🔒.*\nitem: General\n.*Tips for beginners", guides);

            var guide = phone.Run("tap Tips for beginners");
            Assert.Contains("page: Tips for beginners (GuidePage)", guide);
            Assert.Contains("web: Tips for beginners Zelda learns her first echoes", guide);
            // This text comes from a resource the guide refers to, and no raw resx: reference may
            // remain on the rendered page.
            Assert.Contains("A worn bed. Lie down to rest, or stack it to climb. Stacking echoes", guide);
            Assert.DoesNotContain("resx:", guide);
        }

        [Fact]
        public void AWebGuideOpensTheBrowserAndALockedGuideThePurchasePage()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            phone.Run("tap Guides");

            var web = phone.Run("tap Boss: Mothula");
            // A web guide leaves the app on the list page and only asks the phone to open the
            // link.
            Assert.Contains("page: Guides (GuideSelectionPage)", web);
            Assert.Contains("phone: Browser: https://www.zeldadungeon.net/echoes-of-wisdom-walkthrough/suthorn-ruins/", web);

            Assert.Contains("(InAppPurchasingRootPage)", phone.Run("tap Echo locations 🔒"));
        }
    }
}
