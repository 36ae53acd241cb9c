/*
 * Extends a sponsor with its ranking placement, its rank icon, a formatted count of its data
 * items, and a bottom margin that is 10 when an icon is set and zero otherwise.
 */
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Resources;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class SponsorViewModelEntry : Sponsor
    {
        public int Placement { get; set; }

        public string Icon { get; set; }

        public string Count => string.Format(AppResources.SponsorViewModelEntry_SinglePurchasesCount, Data.Length);

        public Thickness PlacementOffset
        {
            get
            {
                if (string.IsNullOrEmpty(Icon))
                {
                    return new Thickness(0);
                }

                return new Thickness(0, 0, 0, 10);
            }
        }
    }
}
