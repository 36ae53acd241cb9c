/*
 * Animates two overlay popups in and out and keeps the page's content inside the device's safe
 * area. The view model's ShowInfo and ShowTabInfo flags drive the subscription-terms popup and the
 * tab-info popup, each with its own dimmed background. Margin updates from the resolved device
 * info service are followed only between OnAppearing and OnDisappearing.
 */
using System;
using Xamarin.Forms;

using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

using Xamarin.Forms.Xaml;

using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Services;
using Xamarin.Essentials;

namespace EoWCompanion.Core.Pages
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  [MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]
  public partial class InAppPurchasingSubscriptionPage : MvxContentPage<InAppPurchasingSubscriptionViewModel>
  {
    readonly IDeviceInfoService _deviceInfo;

    public InAppPurchasingSubscriptionPage()
    {
      _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

      InitializeComponent();
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();

      // Subscribing here and unsubscribing in OnDisappearing stops a hidden page from reacting to
      // margin changes; the immediate update picks up any change made while it was hidden.
      _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
      UpdateSafeAreaMargins();
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();
      _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
    }

    protected override void OnViewModelSet()
    {
      base.OnViewModelSet();

      ViewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      var vm = ViewModel;
      if (vm is null) return;

      // Both branches use the same pattern: show starts the popup a quarter of the display height
      // lower, for example 600 on a 2400-high display, and slides it up while fading in over 500
      // ms.
      if (e.PropertyName == nameof(vm.ShowInfo))
      {
        if (vm.ShowInfo)
        {
          SubscriptionTermsPopup.TranslationY = (DeviceDisplay.MainDisplayInfo.Height) / 4;
          // Opacity is reset before the background is made visible, so the fade starts from zero
          // and doesn't flash.
          SubscriptionTermsPopup.Opacity = 0;
          SubscriptionTermsBackground.Opacity = 0;
          SubscriptionTermsBackground.IsVisible = true;
          // The animations aren't awaited, so they run at the same time.
          SubscriptionTermsBackground.FadeTo(1, 500, Easing.Linear);
          SubscriptionTermsPopup.FadeTo(1, 500, Easing.SpringIn);
          SubscriptionTermsPopup.TranslateTo(0, 0, 500, Easing.SpringIn);
        }
        else
        {
          SubscriptionTermsPopup.TranslateTo(0, (DeviceDisplay.MainDisplayInfo.Height) / 4, 1000, Easing.SpringOut);
          SubscriptionTermsPopup.FadeTo(0, 1000, Easing.SpringOut);
          // The background is hidden only after its 1000 ms fade ends. The continuation is
          // marshalled to the main thread because it may run on another thread.
          SubscriptionTermsBackground.FadeTo(0, 1000, Easing.Linear).ContinueWith(state =>
          {
            MainThread.BeginInvokeOnMainThread(() =>
            {
              SubscriptionTermsBackground.IsVisible = false;
            });
          });
        }
      }
      else if (e.PropertyName == nameof(vm.ShowTabInfo))
      {
        if (vm.ShowTabInfo)
        {
          TabInfoPopup.TranslationY = (DeviceDisplay.MainDisplayInfo.Height) / 4;
          TabInfoPopup.Opacity = 0;
          TabInfoBackground.Opacity = 0;
          TabInfoBackground.IsVisible = true;
          TabInfoBackground.FadeTo(1, 500, Easing.Linear);
          TabInfoPopup.FadeTo(1, 500, Easing.SpringIn);
          TabInfoPopup.TranslateTo(0, 0, 500, Easing.SpringIn);
        }
        else
        {
          TabInfoPopup.TranslateTo(0, (DeviceDisplay.MainDisplayInfo.Height) / 4, 1000, Easing.SpringOut);
          TabInfoPopup.FadeTo(0, 1000, Easing.SpringOut);
          TabInfoBackground.FadeTo(0, 1000, Easing.Linear).ContinueWith(state =>
          {
            MainThread.BeginInvokeOnMainThread(() =>
            {
              TabInfoBackground.IsVisible = false;
            });
          });
        }
      }
    }

    #region Handling of device safe area margins

    void OnDeviceMarginsChanged(object sender, EventArgs e)
    {
      UpdateSafeAreaMargins();
    }

    void UpdateSafeAreaMargins()
    {
      var margins = _deviceInfo.GetDeviceMargins();

      MainThread.BeginInvokeOnMainThread(() =>
      {
        // Adds 10 to each side inset and keeps a fixed 15 top and bottom, so a left inset of 44
        // gives a left margin of 54.
        ContentGrid.Margin = new Thickness(10.0 + margins.Left, 15.0, 10.0 + margins.Right, 15.0);
      });
    }

    #endregion
  }
}
