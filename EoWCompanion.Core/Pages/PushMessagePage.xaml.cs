/*
 * Keeps the page content clear of the device's safe-area insets while the page is visible. The
 * margin service is resolved in the constructor, subscribed to on appearing and unsubscribed on
 * disappearing. Each margin change re-applies the left, right and bottom insets to the content
 * stack.
 */
using System;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using EoWCompanion.Core.Services;
using MvvmCross;

namespace EoWCompanion.Core.Pages
{
  [MvxMasterDetailPagePresentation(WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class PushMessagePage : MvvmCross.Forms.Views.MvxContentPage<PushMessageViewModel>, IDisposable
  {
    private readonly IDeviceInfoService _deviceInfo;

    public PushMessagePage()
    {
      _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
      InitializeComponent();
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();

      // Subscribes first, then applies the current margins at once, so the layout is right even if
      // no change event ever fires.
      _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
      UpdateSafeAreaMargins();
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();

      // Unsubscribing stops the long-lived service from updating a hidden page.
      _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
    }

    private void OnDeviceMarginsChanged(object sender, EventArgs e)
    {
      UpdateSafeAreaMargins();
    }

    private void UpdateSafeAreaMargins()
    {
      var margins = _deviceInfo.GetDeviceMargins();

      // Margin is a UI property, so the update is queued onto the main thread whichever thread
      // raised the change.
      MainThread.BeginInvokeOnMainThread(() =>
      {
        // Top stays 0; for example, insets of 44, 44 and 21 give a Thickness of (44, 0, 44, 21).
        ContentStack.Margin = new Xamarin.Forms.Thickness(left: margins.Left, top: 0, right: margins.Right, bottom: margins.Bottom);
      });
    }

    public void Dispose()
    {
      CustomTitle?.Dispose();
    }
  }
}
