/*
 * Colours this page's list, entry popup, settings popup and checklist summary from the
 * "CollectableMorePage" section of the shared BrandingModel once a binding context is set. It then
 * ties popup visibility to the view model and sets up the ad banner. Popup state flows one way:
 * view-model property changes drive the frames' visibility and the list's enabled state.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

using DLToolkit.Forms.Controls;

using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model;
using Xamarin.Essentials;
using System;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxTabbedPagePresentation(Position = TabbedPosition.Tab, WrapInNavigationPage = false)]
    public partial class CollectableMorePage : MvxContentPage<CollectableMoreViewModel>, IDisposable
    {
        protected override void OnBindingContextChanged()
        {
            // The base call runs first so that ViewModel, used below for the subscription,
            // reflects the new context.
            base.OnBindingContextChanged();

            // When the context is cleared to null, branding, subscription and ad setup are all
            // skipped.
            if(BindingContext != null)
            {
                // Each value is read with "as string", so a non-string entry reaches Color.FromHex
                // as null. HintBorderColor also colours both popup frames, so changing that one
                // key recolours all three.
                DataListView.SeparatorColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("HintBorderColor") as string);
                DataListView.GridHeaderCellBackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("CollectableHeaderBackgroundColor") as string);
                DataListView.GridHeaderCellTextColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("CollectableHeaderTextColor") as string);
                DataListView.GridDetailCellTextColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("CollectableDetailTextColor") as string);
                DataListView.GridDetailCellBackgroundEvenColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("CollectableDetailBackgroundEvenColor") as string);
                DataListView.GridDetailCellBackgroundOddColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("CollectableDetailBackgroundOddColor") as string);

                PopupScrollView.BackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("InfoBackgroundColor") as string);
                PopupFrame.BackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("HintBorderColor") as string);
                PopupCloseButton.BackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("InfoCloseTextBackgroundColor") as string);
                PopupCloseButton.LabelTextColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("GeneralPrimaryTextColor") as string);

                // The settings popup reuses the same keys as the entry popup, so both popups
                // always share one look.
                SettingsPopupFrame.BackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("HintBorderColor") as string);
                FilterPopupScrollView.BackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("InfoBackgroundColor") as string);
                SettingsPopupCloseButton.BackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("InfoCloseTextBackgroundColor") as string);
                SettingsPopupCloseButton.LabelTextColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("GeneralPrimaryTextColor") as string);

                ChecklistSummaryGrid.BackgroundColor = Color.FromHex(BrandingModel.Instance["CollectableMorePage"].GetValue("CollectableChecklistBackgroundColor") as string);

                ViewModel.PropertyChanged += ViewModel_PropertyChanged;

                // Ads are configured only after a non-null context is known, since ConfigureAds
                // casts BindingContext.
                ConfigureAds();
            }
        }

        /// <summary>
        /// Only the two popup flags are handled; any other property change is ignored. For example,
        /// ShowEntryPopup becoming true disables DataListView and shows PopupFrame, and it becoming
        /// false reverses both.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(ViewModel.ShowEntryPopup))
            {
                DataListView.IsEnabled = !ViewModel.ShowEntryPopup;
                PopupFrame.IsVisible = ViewModel.ShowEntryPopup;
            }
            else if(e.PropertyName == nameof(ViewModel.ShowSettingsPopup))
            {
                DataListView.IsEnabled = !ViewModel.ShowSettingsPopup;
                SettingsPopupFrame.IsVisible = ViewModel.ShowSettingsPopup;
            }
        }

        private void ConfigureAds()
        {
            // In ad-free mode the ad grid is hidden, but the ad unit id below is assigned either
            // way.
            AdMobGrid.IsVisible = !(BindingContext as CollectableMoreViewModel).IsAdFreeMode;
            AdMobView.AdUnitId = (BindingContext as CollectableMoreViewModel).AdUnitId;
        }
    }
}
