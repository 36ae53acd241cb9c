/*
 * A tabbed page that lists map entries, opens a popup for a tapped entry and keeps the ad banner,
 * the list and two popups inset by the device's left and right safe-area margins. Subscribing
 * happens on construction and on each appearance, and unsubscribing on disappearance, so margins
 * are re-applied when the device margins change or a RemoveAds event finds ads switched off.
 * Layout changes are posted to the main thread.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[MvxTabbedPagePresentation(
		 TabbedPosition.Tab,
		 WrapInNavigationPage = false
	)]
	public partial class CollectableMorePage : MvxContentPage<CollectableMoreViewModel>, IDisposable
	{
		private readonly IDeviceInfoService _deviceInfo;
		private readonly IMvxMessenger _messenger;
		/// <summary>
		/// Null while unsubscribed; it also stops AppearingLogic from hooking the margins event
		/// twice.
		/// </summary>
		private MvxSubscriptionToken _subscriptionToken;

		public CollectableMorePage() : base()
		{
			_deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
			_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

			InitializeComponent();

			// Both the constructor and OnAppearing run this, and the null-token check means a
			// second call only refreshes the margins.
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

			if (_subscriptionToken != null)
			{
				_messenger.Unsubscribe<AppEvent>(_subscriptionToken);
				_subscriptionToken = null;
			}
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			ViewModel.ScrollToMapEntry += (s, entry) =>
			{
				// The list scroll is posted to the main thread rather than run directly in the
				// handler.
				MainThread.BeginInvokeOnMainThread(() =>
				{
					DataListView.FlowScrollTo(entry, ScrollToPosition.Start, false);
				});
			};

			// a tapped entry opens its popup
			DataListView.FlowItemTappedCommand = new Command<MapEntry>(entry =>
			{
				ViewModel.SelectedEntry = entry;
				ViewModel.ShowEntryPopup = true;
			});
		}

		private void AppearingLogic()
		{
			if (_subscriptionToken == null)
			{
				// A strong reference keeps the handler alive until it is unsubscribed, and margins
				// are refreshed only if ads are now removed.
				_subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
				{
					if (e.Event == AppEvent.OccuredEvent.RemoveAds)
					{
						if (Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
						{
							UpdateSafeAreaMargins();
						}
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
			var margins = _deviceInfo.GetDeviceMargins();
			var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
			MainThread.BeginInvokeOnMainThread(() =>
			{
				if (!settings.RemoveAds)
				{
					AdMobView.Margin = new Thickness(margins.Left, 0, margins.Right, 0);
				}
				else
				{
					// With ads removed, the banner grid is collapsed and emptied.
					AdMobView.Margin = new Thickness(0);
					AdMobGrid.HeightRequest = 0;
					AdMobGrid.Children.Clear();
				}

				ChecklistSummaryGrid.IsVisible = settings.ShowChecklistSummary;

				DataListView.Margin = new Thickness(margins.Left, 0, margins.Right, 0);

				PopupFrame.Margin = new Thickness(20 + margins.Left, 20, 20 + margins.Right, 20);
				SettingsPopupFrame.Margin = new Thickness(20 + margins.Left, 20, 20 + margins.Right, 20);
			});
		}

		private void OnPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
		{
			SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, PopupCloseButton);
		}

		private void OnSettingsPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
		{
			SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, SettingsPopupCloseButton);
		}

		private void SetPopupCloseButtonOpacityForScrollDepth(double scrollY, CommandGrid button)
		{
			// Fades over the first 100 units of scroll: 50 gives 0.5, 85 gives 0.15, and 150 gives
			// -0.5, which is clamped to 0.
			var opacity = 1.0 - scrollY / 100.0;

			button.Opacity = Math.Max(opacity, 0.0);

			// This compares the unclamped value, so below 0.2 (scrollY above 80) the button stops
			// taking taps.
			button.InputTransparent = (opacity < 0.2);
		}

		public void Dispose()
		{
			_subscriptionToken?.Dispose();
			AdMobView?.Dispose();
		}
	}
}
