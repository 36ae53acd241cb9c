/*
 * Exposes the billing plugin's current instance through one static property.
 */
using Plugin.InAppBilling;

namespace EoWCompanion.Core.Helpers
{
    public static class InAppBillingPlatformWrapper
    {
        public static IInAppBilling Implementation => CrossInAppBilling.Current;
    }
}
