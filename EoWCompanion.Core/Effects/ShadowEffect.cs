using Xamarin.Forms;

namespace EoWCompanion.Core.Effects
{
    /// <summary>
    /// A text shadow; the platform effect "EoWCompanion.ShadowEffect" (Droid ShadowEffect) reads these values.
    /// </summary>
    public class ShadowEffect : RoutingEffect
    {
        /// <summary>
        /// This id must equal the resolution group and export name of the platform effect, or no
        /// effect attaches.
        /// </summary>
        public ShadowEffect() : base("EoWCompanion.ShadowEffect")
        {
        }

        public float Radius { get; set; }
        public float DistanceX { get; set; }
        public float DistanceY { get; set; }
        public Color Color { get; set; } = Color.Black;
    }
}
