/*
 * Keeps the sponsor tab's ad banner and list inside the device's side margins, and collapses the
 * ad area once ads are removed. The constructor and OnAppearing both run AppearingLogic, which
 * subscribes to app events and margin changes only while no token is held, then recomputes
 * margins. OnDisappearing drops both subscriptions, so the next appearance subscribes again.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using DLToolkit.Forms.Controls;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
	[MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SponsorPage : MvxContentPage<SponsorViewModel>, IDisposable
	{
		private readonly IDeviceInfoService _deviceInfo;
		private readonly IMvxMessenger _messenger;
		/// <summary>
		/// Null means not subscribed, which stops the constructor and the first OnAppearing from
		/// subscribing twice.
		/// </summary>
		private MvxSubscriptionToken _subscriptionToken;

		public SponsorPage()
		{
			_deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
			_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

			InitializeComponent();
			AppearingLogic();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			AppearingLogic();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			_deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
			if (_subscriptionToken is not null)
			{
				_messenger.Unsubscribe<AppEvent>(_subscriptionToken);
				// Clearing the token lets the next AppearingLogic subscribe again.
				_subscriptionToken = null;
			}
		}

		private void AppearingLogic()
		{
			if (_subscriptionToken is null)
			{
				_subscriptionToken = _messenger.Subscribe<AppEvent>((e) =>
				{
					// Reacts only when the event is RemoveAds and the setting is now true.
					if (e.Event == AppEvent.OccuredEvent.RemoveAds && Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
					{
						UpdateSafeAreaMargins();
					}
				}, MvxReference.Strong);

				_deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
			}

			UpdateSafeAreaMargins();
		}

		private void OnDeviceMarginsChanged(object sender, EventArgs e)
		{
			UpdateSafeAreaMargins();
		}

		private void UpdateSafeAreaMargins()
		{
			// Values are read on the calling thread and applied on the main thread, because the
			// handlers may fire from elsewhere.
			var thickness = _deviceInfo.GetDeviceMargins();
			var removeAds = Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds;

			MainThread.BeginInvokeOnMainThread(() =>
			{
				if (!removeAds)
				{
					// Only the side insets are used: margins (44, 0, 44, 21) give (44, 0, 44, 0).
					AdMobView.Margin = new Thickness(thickness.Left, 0, thickness.Right, 0);
				}
				else
				{
					AdMobView.Margin = new Thickness(0);
					AdMobGrid.HeightRequest = 0;
					// Clearing the children removes the ad from the grid's layout.
					AdMobGrid.Children.Clear();
				}

				DataListView.Margin = new Thickness(thickness.Left, 0, thickness.Right, 0);
			});
		}

		public void Dispose()
		{
			_subscriptionToken?.Dispose();
			AdMobView?.Dispose();
		}
	}
}
