/*
 * Code-behind for a tabbed page that lists map entries, keeps its margins in line with the device
 * safe-area margins and the ad-removal setting, and fades the popup close buttons as the popups
 * scroll. The constructor and each appearance call AppearingLogic, which attaches handlers once
 * and then recomputes margins. Disappearing detaches them again, so handlers are attached only
 * while the page is shown.
 */
using System;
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
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace EoWCompanion.Core.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[MvxTabbedPagePresentation(Position = TabbedPosition.Tab, WrapInNavigationPage = false)]
	public partial class CollectablePage : MvxContentPage<CollectableViewModel>, IDisposable
    {
		private readonly IDeviceInfoService _deviceInfo;
		private readonly IMvxMessenger _messenger;
		private MvxSubscriptionToken _subscriptionToken;

		public CollectablePage()
		{
			// Resolved before AppearingLogic runs, since it uses both services.
			_deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
			_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

			InitializeComponent();

			// Margins are set before the first appearance; the null-token check stops the later
			// OnAppearing call from subscribing twice.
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

			_deviceInfo.DeviceMarginsChanged	-= OnDeviceMarginsChanged;

			if (_subscriptionToken != null)
			{
				_messenger.Unsubscribe<AppEvent>(_subscriptionToken);
				// A null token lets the next AppearingLogic call subscribe again.
				_subscriptionToken = null;
			}
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			ViewModel.ScrollToMapEntry += (s, entry) =>
			{
				MainThread.BeginInvokeOnMainThread(() =>
				{
					// Puts the entry at the top of the list without animation.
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

		void AppearingLogic()
		{
			if(_subscriptionToken == null)
			{
				_subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
				{
					// Margins are recomputed only when the ad-removal event arrives and the
					// setting is on.
					if(e.Event == AppEvent.OccuredEvent.RemoveAds && Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
					{
						UpdateSafeAreaMargins();
					}
				}, MvxReference.Strong);

				_deviceInfo.DeviceMarginsChanged	+= OnDeviceMarginsChanged;
			}

			UpdateSafeAreaMargins();
		}

		void OnDeviceMarginsChanged(object sender, EventArgs e)
		{
			UpdateSafeAreaMargins();
		}

		void UpdateSafeAreaMargins()
		{
			// Values are read on the calling thread and applied on the main thread.
			Thickness deviceMargins	= _deviceInfo.GetDeviceMargins();
			IAppSettings appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();
			MainThread.BeginInvokeOnMainThread(() =>
			{
				if (!appSettings.RemoveAds)
				{
					AdMobView.Margin	= new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
				}
				else
				{
					// With ads removed, the ad area collapses to zero height and is emptied.
					AdMobView.Margin	= new Thickness(0);
					AdMobGrid.HeightRequest	= 0;
					AdMobGrid.Children.Clear();
				}

				ChecklistSummaryGrid.IsVisible	= appSettings.ShowChecklistSummary;
				DataListView.Margin	= new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
				// Popups keep a 20-unit inset plus the side margins, so a left device margin of 44
				// gives 64.
				PopupFrame.Margin	= new Thickness(20 + deviceMargins.Left, 20, 20 + deviceMargins.Right, 20);
				SettingsPopupFrame.Margin	= new Thickness(20 + deviceMargins.Left, 20, 20 + deviceMargins.Right, 20);
			});
		}

		void OnPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
		{
			SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, PopupCloseButton);
		}
		
		void OnSettingsPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
		{
			SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, SettingsPopupCloseButton);
		}
		
		void SetPopupCloseButtonOpacityForScrollDepth(double scrollY, CommandGrid button)
		{
			// With scrollY 50 this gives 0.5, and with 150 it gives -0.5, which is clamped to 0.
			double opacity = 1 - (scrollY / 100);
			button.Opacity = Math.Max(opacity, 0);

			// Uses the unclamped value, so past 80 units of scroll the button stops taking taps.
			button.InputTransparent = opacity < 0.2;
		}

	    public void Dispose()
	    {
		    _subscriptionToken?.Dispose();
		    AdMobView?.Dispose();
	    }
    }
}
