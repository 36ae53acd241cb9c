/*
 * Lays out the echo page around an optional banner ad and builds the template for the list's group
 * header rows. LoadBannerAd applies the device insets depending on whether ads are removed and
 * whether the checklist summary is shown, so the bottom inset falls on the lowest element: the ad
 * view, the progress text or a transparent list footer. LoadDataTemplate returns a cell with a
 * bold, shadowed type label and a switch bound to the group key.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Views;
using System;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Extensions;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;


namespace EoWCompanion.Core.Pages
{
    public partial class EchoPage : MvxContentPage<EchoesViewModel>, IDisposable
    {
        void LoadBannerAd(IAppSettings appSettings, Thickness deviceMargins)
        {
            // Set before the branch because the ad-free path reads this visibility to choose where
            // the bottom inset goes.
            ChecklistSummaryGrid.IsVisible = appSettings.ShowChecklistSummary;
            if (!appSettings.RemoveAds)
            {
                // With ads shown, the ad view takes the bottom inset, so the list and progress
                // text get none.
                AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, deviceMargins.Bottom);
                DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                ProgressTextStack.Margin = new Thickness(0, 0, 0, 0);
            }

            else
            {
                AdMobView.Margin = new Thickness(0);
                // Zero height plus clearing the children takes the ad out of the layout entirely.
                AdMobGrid.HeightRequest = 0;
                AdMobGrid.Children.Clear();

                if (ChecklistSummaryGrid.IsVisible)
                {
                    ProgressTextStack.Margin = new Thickness(0, 0, 0, deviceMargins.Bottom);
                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    // The progress text already carries the inset, and a null Footer removes any
                    // spacer footer set by an earlier call.
                    DataListView.Footer = null;
                }
                else
                {
                    ProgressTextStack.Margin = new Thickness(0, 0, 0, 0);
                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    // The list renders FooterTemplate only when Footer is non-null, so this value
                    // just enables the spacer.
                    DataListView.Footer = "Placeholder";
                    DataListView.FooterTemplate = new DataTemplate(() =>
                    {
                        var grid = new Xamarin.Forms.Grid();
                        // The spacer is as tall as the bottom inset: a 34-unit inset gives a
                        // 34-unit empty footer below the last row.
                        grid.HeightRequest = deviceMargins.Bottom;
                        grid.BackgroundColor = Color.Transparent;
                        return grid;
                    });
                }
            }
        }

        object LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                // Android rows get a fixed 42 height, while -1 leaves other platforms to size the
                // row themselves.
                var grid = new Grid { Margin = 0, Padding = new Thickness(10, 0), HeightRequest = Device.RuntimePlatform == Device.Android ? 42d : -1d };
                grid.SetDynamicResource(VisualElement.BackgroundColorProperty, "DarkerBackgroundColor");
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
                var mainLabel = new Label {
                    Effects = {
                        new EoWCompanion.Core.Effects.ShadowEffect {
                            Radius = 3f,
                            DistanceX = 0f,
                            DistanceY = 0f
                        },
                    },
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center,
                };
                // OneTime reads the label once per binding, so later changes to it are not shown.
                mainLabel.SetBinding(Label.TextProperty, new Binding("Key.TypeLocalized", BindingMode.OneTime));
                grid.Children.Add(mainLabel, 0, 0);
                var checkbox = new Switch
                {
                    Margin = 0,
                    VerticalOptions = LayoutOptions.Center,
                };
                // The default binding mode is used, so toggling the switch updates Key.IsDone.
                checkbox.SetBinding(Switch.IsToggledProperty, new Binding("Key.IsDone"));
                grid.Children.Add(checkbox, 1, 0);
                return new ViewCell
                {
                    View = grid
                };
            });
        }
    }
}
