/*
 * Lays out the smoothie recipe page when it is shown, using app settings resolved from the
 * MvvmCross container. Depending on whether ads are removed and the checklist summary is visible,
 * the device's bottom margin goes under the ad banner, under the progress text, or into a
 * transparent list footer.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.ViewModels;

namespace EoWCompanion.Core.Pages
{
    [MvxMasterDetailPagePresentation(Position = MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmoothiesRecipePage : MvxContentPage<SmoothieRecipesViewModel>, IDisposable
	{
        public SmoothiesRecipePage ()
		{
			InitializeComponent ();
		}

        protected override void InitializeShow()
        {
            base.InitializeShow();

            var appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();
            var deviceMargins = this.GetPageMargins();

            // Must be set before the RemoveAds check, because the ad-free branch reads this
            // visibility back to choose where the bottom margin goes.
            this.ChecklistSummaryGrid.IsVisible = appSettings.ShowChecklistSummary;
            
            if (!appSettings.RemoveAds)
            {
                // With ads shown, the banner takes the bottom margin, so the list and progress
                // text get none at the bottom.
                this.AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, deviceMargins.Bottom);
                this.DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                this.ProgressTextStack.Margin = new Thickness(0);
            }
            else
            {
                //Need to zero out the views, since the offset we might've been added is missing
                this.AdMobView.Margin = new Thickness(0);
                // Zero height plus clearing the children removes the banner area instead of
                // leaving an empty strip.
                this.AdMobGrid.HeightRequest = 0;

                this.AdMobGrid.Children.Clear();

                //Need buffer at the end of the page if summary visible
                if (this.ChecklistSummaryGrid.IsVisible)
                {
                    this.ProgressTextStack.Margin = new Thickness(0, 0, 0, deviceMargins.Bottom);
                    this.DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    // The progress text already carries the bottom margin, so any spacer footer is
                    // dropped to avoid adding it twice.
                    this.DataListView.Footer = null;
                }
                else
                {
                    this.ProgressTextStack.Margin = new Thickness(0);
                    this.DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    //Need buffer at the end of the page
                    this.DataListView.Footer = "Placeholder";
                    // Footer must be non-null for the template to render; the template builds a
                    // transparent grid as tall as the bottom margin, so the string itself is not
                    // shown.
                    this.DataListView.FooterTemplate = new DataTemplate(() => 
                    {
                        var footerGrid = new Grid
                        {
                            HeightRequest = deviceMargins.Bottom,
                            BackgroundColor = Color.Transparent
                        };
                        return footerGrid;
                    });
                }
            }
        }
    }
}
