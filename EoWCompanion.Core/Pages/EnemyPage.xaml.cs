/*
 * Code-behind for a tabbed page that pads its ad banner and list view by the device's left and
 * right safe-area margins. On construction and on every appearance it subscribes once to app
 * events and device-margin changes, then recomputes the margins. On disappearing it drops both
 * subscriptions, so the next appearance adds them again. When the view model raises ScrollToEnemy,
 * the list scrolls to that entry.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[global::MvvmCross.Forms.Presenters.Attributes.MvxTabbedPagePresentation(global::MvvmCross.Forms.Presenters.Attributes.TabbedPosition.Tab, WrapInNavigationPage = false)]
	public partial class EnemyPage : global::MvvmCross.Forms.Views.MvxContentPage<global::EoWCompanion.Core.ViewModels.EnemyViewModel>, IDisposable
	{
		readonly global::EoWCompanion.Core.Services.IDeviceInfoService _deviceInfo;
		readonly global::MvvmCross.Plugin.Messenger.IMvxMessenger _messenger;
		/// <summary>
		/// Null means not subscribed, which also stops AppearingLogic from attaching the margin
		/// handler twice.
		/// </summary>
		global::MvvmCross.Plugin.Messenger.MvxSubscriptionToken _subscriptionToken;

		public EnemyPage()
		{
			_deviceInfo = MvvmCross.Mvx.IoCProvider.Resolve<global::EoWCompanion.Core.Services.IDeviceInfoService>();
			_messenger = MvvmCross.Mvx.IoCProvider.Resolve<global::MvvmCross.Plugin.Messenger.IMvxMessenger>();
			InitializeComponent();
			// Runs here and again in OnAppearing; when the token is already set, the second call
			// only refreshes the margins.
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
				_messenger.Unsubscribe<global::EoWCompanion.Core.Model.Messages.AppEvent>(_subscriptionToken);
				_subscriptionToken = null;
			}
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			ViewModel.ScrollToEnemy += delegate(object s, global::EoWCompanion.Core.Model.Data.Enemy entry)
			{
				MainThread.BeginInvokeOnMainThread(() =>
				{
					// Places the entry at the top without animation, on the main thread because it
					// touches the UI.
					DataListView.FlowScrollTo(entry, ScrollToPosition.Start, false);
				});
			};
		}

		void AppearingLogic()
		{
			if (_subscriptionToken == null)
			{
				_subscriptionToken = _messenger.Subscribe<global::EoWCompanion.Core.Model.Messages.AppEvent>(e =>
				{
					// Refreshes only when the event is RemoveAds and the setting is now true,
					// which collapses the banner.
					if (e.Event == global::EoWCompanion.Core.Model.Messages.AppEvent.OccuredEvent.RemoveAds && global::MvvmCross.Mvx.IoCProvider.Resolve<global::EoWCompanion.Core.Model.Settings.IAppSettings>().RemoveAds)
					{
						UpdateSafeAreaMargins();
					}
				}, global::MvvmCross.Plugin.Messenger.MvxReference.Strong);
				_deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
			}
			UpdateSafeAreaMargins();
		}

		void OnDeviceMarginsChanged(object sender, EventArgs e)
		{
			UpdateSafeAreaMargins();
		}

		void UpdateSafeAreaMargins()
		{
			var margins = _deviceInfo.GetDeviceMargins();
			// Both values are read before marshalling, so the UI closure uses this snapshot.
			var removeAds = global::MvvmCross.Mvx.IoCProvider.Resolve<global::EoWCompanion.Core.Model.Settings.IAppSettings>().RemoveAds;
			MainThread.BeginInvokeOnMainThread(() => 
			{
				if (!removeAds)
				{
					AdMobView.Margin = new Thickness(margins.Left, 0, margins.Right, 0);
				}
				else
				{
					AdMobView.Margin = new Thickness(0);
					// Zero height and no children free the ad space; the list still gets its side
					// margins.
					AdMobGrid.HeightRequest = 0;
					AdMobGrid.Children.Clear();
				}
				DataListView.Margin = new Thickness(margins.Left, 0, margins.Right, 0);
			});
		}

		public void Dispose()
		{
			_subscriptionToken?.Dispose();
			AdMobView?.Dispose();
		}
	}
}
