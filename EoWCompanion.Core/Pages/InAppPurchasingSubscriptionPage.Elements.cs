/*
 * Holds the subscription page's content grid and its two popups, tab info and subscription terms,
 * each with a background grid, plus a loader that gets its template content from the page.
 */
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    // The named elements that the code-built InitializeComponent creates, and the loader of its subscription template.
    public partial class InAppPurchasingSubscriptionPage
    {
        private InAppPurchasingSubscriptionPage ContentPage;
        private Grid ContentGrid;
        private Grid TabInfoBackground;
        private StackLayout TabInfoPopup;
        private Grid SubscriptionTermsBackground;
        private StackLayout SubscriptionTermsPopup;

        private sealed class SubscriptionDataTemplate
        {
            internal object[] parentValues;
            internal InAppPurchasingSubscriptionPage root;

            internal object LoadDataTemplate()
            {
                // Returns whatever CreateSubscriptionTemplate gives, whereas the product loaders
                // call CreateContent themselves.
                return root.CreateSubscriptionTemplate();
            }
        }
    }
}
