using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class PurchasingTests
    {
        [Fact]
        public void RestoredPurchaseUnlocksItsPageInTheMenu()
        {
            using var phone = TestApp.StartFresh();
            TestApp.Unlock(phone, "automatons");

            var menu = phone.Run("menu");
            Assert.Contains("item: [image: Automatons.png] | Automatons\n", menu);
            Assert.Contains("Smoothie recipes | 🔒 Locked", menu);
        }
    }
}
