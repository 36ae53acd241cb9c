/*
 * Pads the content grid by the device's safe-area margins, listening for margin changes only while
 * the page is visible and reapplying the margins when the page appears and after each change.
 */
#region

using System;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace EoWCompanion.Core.Pages
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  [MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]
  public partial class SponsorPurchasePage : MvxContentPage<SponsorPurchaseViewModel>
  {
    private readonly IDeviceInfoService _deviceInfo;

    public SponsorPurchasePage()
    {
      _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

      InitializeComponent();
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();

      // The handler is removed again in OnDisappearing, so the service stops holding this page's
      // handler while the page is hidden.
      _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;

      // The margins are applied at once because they may have changed while the page was hidden
      // and not subscribed.
      UpdateSafeAreaMargins();
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();

      _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
    }

    private void OnDeviceMarginsChanged(object sender, EventArgs e)
    {
      UpdateSafeAreaMargins();
    }

    private void UpdateSafeAreaMargins()
    {
      var margins = _deviceInfo.GetDeviceMargins();

      // The side insets are added to a fixed 10 and the top and bottom stay at 15, so a left inset
      // of 44 gives a left margin of 54.
      MainThread.BeginInvokeOnMainThread(() => { ContentGrid.Margin = new Thickness(10 + margins.Left, 15, 10 + margins.Right, 15); });
    }
  }
}
