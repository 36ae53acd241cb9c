using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTermsThenPrivacyThenTheMapDownload()
        {
            using var phone = Phone.Start(TestApp.NewDataFolder());
            Assert.Contains("(TermsOfServicePage)", phone.Screen());
            Assert.Contains("(DataPrivacySettingsPage)", phone.Run("tap Accept"));
            Assert.Contains("(MapDownloadPage)", phone.Run("tap Save"));

            var menu = phone.Run("menu");
            Assert.Contains("item: [image: Checklist.png] | Checklist", menu);
            Assert.Contains("Speedrun | 🔒 Locked", menu);
        }
    }
}
