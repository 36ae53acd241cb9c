/*
 * Holds the purchasing page's content grid and sponsor checkbox, plus two loaders, for unlock
 * products and tips, that build their content from the page's shared product template.
 */
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    // The named elements that the code-built InitializeComponent creates, and the loaders of its product templates.
    public partial class InAppPurchasingPage
    {
        private Grid ContentGrid;
        private CheckBox SponsorCheckbox;

        private sealed class UnlockProductsTemplate
        {
            internal InAppPurchasingPage root;

            internal object LoadDataTemplate()
            {
                // Root must be set first; each call creates new content from the product template.
                return root.CreateProductTemplate().CreateContent();
            }
        }

        private sealed class TipProductsTemplate
        {
            internal InAppPurchasingPage root;

            internal object LoadDataTemplate()
            {
                return root.CreateProductTemplate().CreateContent();
            }
        }
    }
}
