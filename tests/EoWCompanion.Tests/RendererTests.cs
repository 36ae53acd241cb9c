using System.Collections.Generic;
using System.Linq;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class RendererTests
    {
        // The menu's tinted icons and the amiibos' search bar and shadowed group headers get the head's renderers and effect.
        [Fact]
        public void ShownPagesGetTheHeadsRenderersAndShadowEffect()
        {
            using var phone = TestApp.StartFresh();
            phone.Run("menu");
            phone.Run("tap Amiibos");
            var elements = App.Elements(phone);

            dynamic icon = Renderer(phone, elements.First(e => e.GetType().Name == "TintedImage"));
            Assert.Equal("TintedImageRenderer", icon.GetType().Name);
            Assert.Equal("LightingColorFilter", icon.Control.Drawable.ColorFilter.GetType().Name);

            dynamic search = Renderer(phone, elements.First(e => e.GetType().Name == "SearchBar"));
            Assert.Equal("CustomSearchBarRenderer", search.GetType().Name);
            Assert.NotNull(search.Control.GetChildAt(0).ColorFilter);

            dynamic shadowed = Renderer(phone, elements.First(e => e.GetType().Name == "Label" && ((dynamic)e).Effects.Count > 0));
            Assert.Equal(3f, (float)shadowed.Control.ShadowRadius);
        }

        private static object Renderer(Phone phone, object element) => phone.Call("Xamarin.Forms.Platform.Android.Platform", "GetRenderer", element);
    }
}
