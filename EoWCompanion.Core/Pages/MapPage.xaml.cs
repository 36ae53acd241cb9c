/*
 * Drives a map page by connecting the map control, the view model's navigation and layer events,
 * device safe-area margins and an ads setting, and by laying out the floating controls and popups
 * around them. Handlers are attached in OnPageAppearing and removed in OnPageDisappearing, with
 * the messenger token kept between the two. Zoom changes flow both ways between the slider and the
 * map, and two flags stop each side from echoing the other. A row of six user-marker buttons fans
 * out from the show button and hides again after about five seconds, sharing a static lock and a
 * cancel flag with the hide path.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using FFImageLoading.Forms;
using NLog;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Controls;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.Pages {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[MvxMasterDetailPagePresentation(
		MasterDetailPosition.Detail,
		Position = MasterDetailPosition.Detail,
		WrapInNavigationPage = true
	)]
	public partial class MapPage: MvxContentPage<MapViewModel>, IDisposable {
		private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Order matters here: the index of each button fixes its slot when the row is spread
		/// across ControlGrid.
		/// </summary>
		private readonly ImageButton[] _userMarkerButtons;
		private readonly IDeviceInfoService _deviceInfo;
		private readonly IMvxMessenger _messenger;
		private MvxSubscriptionToken _subscriptionToken;

		#region ShowUserMarkersButton
		/// <summary>
		/// Set by HideUserMarkerPlacementButtons to stop the pending auto-hide loop started in
		/// ShowUserMarkersButtonClicked.
		/// </summary>
		private bool _cancelHideUserMarkerButton = false;
		/// <summary>
		/// The lock is static, so it is shared by every MapPage instance rather than held per page.
		/// </summary>
		private static readonly object ButtonToggleLock = new object();
		#endregion
		
		#region Zoom
		/// <summary>
		/// Counts the popup inputs holding focus; while it is above zero the popup is pinned to the
		/// top instead of centred.
		/// </summary>
		private int _focusedInputFieldsCount = 0;
		/// <summary>
		/// _changeBySlider and _changeByMap mark which side started a zoom change, so the other
		/// side's handler does not feed it back.
		/// </summary>
		private bool _changeBySlider = false;
		private bool _changeByMap = false;
		#endregion
		
		public MapPage() {
			_deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
			_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
			
			// the templates of the filter popup and the level selector
			Resources = new ResourceDictionary {
				{ "DefaultMapFilterEntryDataTemplate", CreateMapFilterTemplate() },
				{ "SpecialMapFilterEntryDataTemplate", CreateFilterEntryTemplate() },
				{ "RegionMapFilterEntryDataTemplate", CreateMapFilterEntryTemplate() },
				{ "SetAllFilterEntryDataTemplate", new DataTemplate(new MapFilterGroupTemplate(this).LoadDataTemplate) },
				{ "MapFilterGroupingTemplate", CreateMapFilterGroupingTemplate() },
				{ "MapLevelTemplate", CreateMapLevelTemplate() }
			};
			InitializeComponent();
			_userMarkerButtons = new [] {
				FirstUserMarkerButton,
				SecondUserMarkerButton,
				ThirdUserMarkerButton,
				FourthUserMarkerButton,
				FifthUserMarkerButton,
				SixthUserMarkerButton
			};
		}

		private void OnPageAppearing(object sender, EventArgs args) {
			try {
				// Held true during setup so any slider value change raised meanwhile is not turned
				// into a map zoom. The finally resets it even if setup throws.
				_changeByMap = true;
				
				// The token is kept so OnPageDisappearing can unsubscribe. When ads are turned
				// off, the margins are recomputed to take back the banner's space.
				_subscriptionToken = _messenger.Subscribe<AppEvent>(e => {
					if (e.Event == AppEvent.OccuredEvent.RemoveAds 
						&& Mvx.IoCProvider.Resolve<Model.Settings.IAppSettings>().RemoveAds) {
						UpdateSafeAreaMargins();
					}
				}, MvxReference.Strong);
				
				_deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
				
				var appSettings = Mvx.IoCProvider.Resolve<Model.Settings.IAppSettings>();
				MapsuiMap.RegisterEvents(appSettings.MapInteraction, appSettings.AddUserMarkerAction);
				
				ViewModel!.NavigateToMapPosition += OnNavigateToMapPosition;
				ViewModel!.UpdateLayerForType += OnUpdateLayerForType;
				ViewModel!.PropertyChanged += OnViewModelPropertyChanged;
				
				ShowUserMarkersButton.IsVisible = ViewModel!.ShowAddUserMarker;
				
				UpdateSafeAreaMargins();
				SetMapLevelSize();
			}
			catch (Exception e) {
				// Setup failures are logged and swallowed, so the page still appears with whatever
				// was wired before the error.
				_logger.Error(e);
			}
			finally {
				_changeByMap = false;
			}
		}

		private void OnPageDisappearing(object sender, EventArgs e) {
			try {
				_deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
				
				ViewModel!.PropertyChanged -= OnViewModelPropertyChanged;
				ViewModel!.UpdateLayerForType -= OnUpdateLayerForType;
				ViewModel!.NavigateToMapPosition -= OnNavigateToMapPosition;
				
				MapsuiMap.UnregisterEvents();

				// The token is cleared after unsubscribing so a second disappearance does not act
				// on it again.
				if (_subscriptionToken != null) {
					_messenger.Unsubscribe<AppEvent>(_subscriptionToken);
					_subscriptionToken = null;
				}
			}
			catch (Exception exception) {
				_logger.Error(exception);
			}
		}

		private void OnDeviceMarginsChanged(object sender, EventArgs e) {
			UpdateSafeAreaMargins();
		}
		
		private void OnUpdateLayerForType(object sender, string type) {
			// A null or empty type refreshes every layer; any other value refreshes only that
			// layer.
			if (string.IsNullOrEmpty(type)) {
				MapsuiMap.UpdateLayers();
			}
			else {
				MapsuiMap.UpdateSingleLayer(type);
			}
		}
		
		private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (e.PropertyName == nameof(ViewModel.MapLevels)
				|| e.PropertyName == nameof(ViewModel.ShowMapLevel)
				|| e.PropertyName == nameof(ViewModel.ShowMapLevelButtons)
				|| e.PropertyName == nameof(ViewModel.ShowMapLevelIcon)) {
				SetMapLevelSize();
			}
		}

		#region SafeAreaFixes
		private void UpdateSafeAreaMargins() {
			Thickness margins = _deviceInfo.GetDeviceMargins();

			// The setting is read before dispatch, so the queued UI update uses the value from the
			// moment of the call.
			var removeAds = Mvx.IoCProvider.Resolve<Model.Settings.IAppSettings>().RemoveAds;
			MainThread.BeginInvokeOnMainThread(() => {
				// With ads shown, the banner absorbs the bottom inset and the other elements keep
				// fixed bottom spacing. Without ads, the banner is collapsed and each element adds
				// margins.Bottom itself. For insets of 44 left and right and 34 bottom,
				// ControlGrid gets (59, 0, 59, 15) with ads and (59, 0, 59, 49) without.
				if (!removeAds) {
					AdMobView.Margin = new Thickness(margins.Left, 0, margins.Right, margins.Bottom);
					MapLevelGrid.Margin = new Thickness(
						10 + margins.Left,
						10,
						10 + margins.Right,
						10
					);
					ControlGrid.Margin = new Thickness(
						15 + margins.Left,
						0,
						15 + margins.Right,
						15
					);
					SearchResultGrid.Margin = new Thickness(
						margins.Left + 10,
						0,
						margins.Right + 10,
						15
					);
					PopupFrame.Margin = new Thickness(
						20 + margins.Left,
						20,
						20 + margins.Right,
						20
					);
					SelectionPopupFrame.Margin = new Thickness(
						20 + margins.Left,
						20,
						20 + margins.Right,
						20
					);
					FilterPopupFrame.Margin = new Thickness(
						20 + margins.Left,
						20,
						20 + margins.Right,
						20
					);
				} else {
					AdMobView.Margin = new Thickness(0);
					AdMobGrid.HeightRequest = 0;
					AdMobGrid.Children.Clear();
					MapLevelGrid.Margin = new Thickness(
						10 + margins.Left,
						10,
						10 + margins.Right,
						10 + margins.Bottom
					);
					ControlGrid.Margin = new Thickness(
						15 + margins.Left,
						0,
						15 + margins.Right,
						15 + margins.Bottom
					);
					SearchResultGrid.Margin = new Thickness(
						margins.Left + 10,
						0,
						margins.Right + 10,
						margins.Bottom + 15
					);
					PopupFrame.Margin = new Thickness(
						20 + margins.Left,
						20,
						20 + margins.Right,
						20 + margins.Bottom
					);
					SelectionPopupFrame.Margin = new Thickness(
						20 + margins.Left,
						20,
						20 + margins.Right,
						20 + margins.Bottom
					);
					FilterPopupFrame.Margin = new Thickness(
						20 + margins.Left,
						20,
						20 + margins.Right,
						20 + margins.Bottom
					);
				}
			});
		}
		#endregion

		#region Buttons
		private void OnSizeChanged(object sender, EventArgs e) {
			// The filter popup goes 720 wide only when 720 plus its side margins fits. With 20 on
			// each side the threshold is 760, so a width of 800 gives 720 and a width of 700 gives
			// 360.
			if (Width > 720 + FilterPopupFrame.Margin.Left + FilterPopupFrame.Margin.Right) {
				FilterPopupFrame.WidthRequest = 720;
			} else {
				FilterPopupFrame.WidthRequest = 360;
			}
		}

		/// <summary>
		/// Callers fire and forget this async void method. The 200 ms wait lets the heights read
		/// below come from a layout pass after the change that triggered the call.
		/// </summary>
		private async void SetMapLevelSize() {
			await Task.Delay(200);
			
			double maxHeight = 64;
			if (ViewModel!.ShowMapLevelIcon) {
				MapLevelStack.Margin = ViewModel!.ShowMapLevelButtons ? new Thickness(0, 15) : new Thickness(0);
				// The height is the children's heights plus their margins, the gaps between them
				// and the stack's own margin. Three 40-high children with spacing 6 and a 15
				// margin give 120 + 12 + 30 = 162. The result never drops below 64, which is also
				// the height when the icon is hidden.
				maxHeight = MapLevelStack.Children.Sum(c => c.Height + c.Margin.Top + c.Margin.Bottom) 
				            + MapLevelStack.Spacing * (MapLevelStack.Children.Count - 1)
				            + MapLevelStack.Margin.Top
				            + MapLevelStack.Margin.Bottom;
				maxHeight = Math.Max(maxHeight, 64);
			}
			
			MapLevelGrid.HorizontalOptions = ViewModel!.MapLevelOrientationRight
				? LayoutOptions.End
				: LayoutOptions.Start;
			MapLevelGrid.HeightRequest = maxHeight;
		}
		
		private void OnNavigateToMapPosition(object sender, double longitude, double latitude, double? resolution) {
			MapsuiMap.NavigateToPoint(longitude, latitude, resolution);
		}

		private void OnZoomSliderValueChanged(object sender, ValueChangedEventArgs e) {
			// Slider changes caused by the map are ignored here. _changeBySlider is raised while
			// ZoomToPercentage runs, so a zoom event raised during that call is not fed back into
			// the slider.
			if (sender is Slider slider && !_changeByMap) {
				try {
					_changeBySlider = true;
					MapsuiMap.ZoomToPercentage(slider.Value);
				}
				finally {
					_changeBySlider = false;
				}
			}
		}
		
		private void OnMapZoomChanged(object sender, double zoom) {
			// The slider update is queued on the main thread with _changeByMap set, so writing the
			// value does not zoom the map again.
			if (_changeBySlider) {
				return;
			}
			
			MainThread.BeginInvokeOnMainThread(() => {
				try {
					_changeByMap = true;
					ZoomSlider.Value = zoom;
				}
				finally {
					_changeByMap = false;
				}
			});
		}
		
		private void OnMapSettingsSwitchChanged(object sender, ToggledEventArgs e) {
		}

		private void ShowUserMarkersButtonClicked(object sender, EventArgs e) {
			// The show button fades out and the six buttons fade in, each centred in an equal
			// slot. With ControlGrid 600 wide and a 40-wide button, each slot is 100 and the
			// offsets are 30, 130, and so on up to 530.
			lock (ButtonToggleLock) {
				_cancelHideUserMarkerButton = true;
				ShowUserMarkersButton.FadeTo(0, 250).ContinueWith((t) => {
					MainThread.BeginInvokeOnMainThread(() => {
						ShowUserMarkersButton.IsVisible = false;
					});
				});

				var buttonWidth = ControlGrid.Width / _userMarkerButtons.Length;
				for (var i = 0; i < _userMarkerButtons.Length; i++) {
					var localCounter = i;
					MainThread.BeginInvokeOnMainThread(() => {
						_userMarkerButtons[localCounter].IsVisible = true;
					});
					_userMarkerButtons[i].FadeTo(1, 250);
					_userMarkerButtons[i].TranslateTo(
						buttonWidth * i + (buttonWidth - ShowUserMarkersButton.Width) / 2,
						_userMarkerButtons[i].TranslationY,
						250);
				}
				// The flag is reset just before the timer starts. The task polls every 250 ms for
				// up to 20 rounds, about five seconds, and hides the row only if nothing cancelled
				// it meanwhile.
				_cancelHideUserMarkerButton = false;
				Task.Run(async () => {
					for (var i = 0; i < 20 && !_cancelHideUserMarkerButton; ++i) {
						await Task.Delay(250);
					}
					if (_cancelHideUserMarkerButton) {
						return;
					}
					HideUserMarkerPlacementButtons();
				});
			}
		}

		private void UserMarkerButtonClicked(object sender, EventArgs e) {
			lock (ButtonToggleLock) {
				// Choosing a marker closes the row, then shows InfoLabel: it fades in, holds three
				// seconds, fades out and only then is hidden, with each UI step marshalled back to
				// the main thread.
				HideUserMarkerPlacementButtons();

				MainThread.BeginInvokeOnMainThread(() => {
					InfoLabel.IsVisible = true;
				});
				InfoLabel.FadeTo(1, 250).ContinueWith((t) => {
					return Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith((task) => {
						MainThread.BeginInvokeOnMainThread(() => {
							InfoLabel.FadeTo(0, 250).ContinueWith((x) => {
								MainThread.BeginInvokeOnMainThread(() => {
									InfoLabel.IsVisible = false;
								});
							});
						});
					});
				});
			}
		}

		private void HideUserMarkerPlacementButtons() {
			// Setting the flag ends any pending auto-hide loop, since this call already hides the
			// row.
			_cancelHideUserMarkerButton = true;
			MainThread.BeginInvokeOnMainThread(() => {
				ShowUserMarkersButton.IsVisible = ViewModel!.ShowAddUserMarker;
			});
			ShowUserMarkersButton.FadeTo(1, 250);

			var buttonWidth = ControlGrid.Width / _userMarkerButtons.Length;
			// All buttons slide to the rightmost slot, where the show button sits, before fading
			// out. With the 600 and 40 example this is 500 + 30 = 530.
			var rightMostTranslation = buttonWidth * (_userMarkerButtons.Length - 1) + (buttonWidth - ShowUserMarkersButton.Width) / 2;
			foreach (var button in _userMarkerButtons) {
				button.TranslateTo(rightMostTranslation, button.TranslationY, 250);
				button.FadeTo(0, 250).ContinueWith((t) => {
					MainThread.BeginInvokeOnMainThread(() => {
						button.IsVisible = false;
					});
				});
			}
		}
		#endregion

		private void OnControlGridSizeChanged(object sender, EventArgs e) {
			// Returns early while the XAML fields or the button array are not yet assigned, or
			// when adding markers is turned off.
			if (ShowUserMarkersButton == null || _userMarkerButtons == null || !ViewModel!.ShowAddUserMarker) {
				return;
			}
			
			lock (ButtonToggleLock) {
				var buttonWidth = ControlGrid.Width / _userMarkerButtons.Length;
				var rightMostTranslation = buttonWidth * (_userMarkerButtons.Length - 1) + (buttonWidth - ShowUserMarkersButton.Width) / 2;
				ShowUserMarkersButton.TranslationX = rightMostTranslation;

				// While the show button is visible, the marker buttons stay stacked behind it at
				// the rightmost slot; otherwise they are spread again over the new width.
				if (ShowUserMarkersButton.IsVisible) {
					foreach (var button in _userMarkerButtons) {
						button.TranslationX = rightMostTranslation;
					}
				} else {
					for (var i = 0; i < _userMarkerButtons.Length; i++) {
						_userMarkerButtons[i].TranslationX = buttonWidth * i + (buttonWidth - _userMarkerButtons[i].Width) / 2;
					}
				}
			}
		}

		private void InputGotFocus(object sender, FocusEventArgs e) {
			_focusedInputFieldsCount++;
			// Scrolling to the top on focus shows the top-pinned popup's content from its start.
			PopupFrame.VerticalOptions = _focusedInputFieldsCount > 0 ? LayoutOptions.Start : LayoutOptions.Center;
			PopupScrollView.ScrollToAsync(0, 0, false);
		}

		private void InputLostFocus(object sender, FocusEventArgs e) {
			_focusedInputFieldsCount--;
			// The popup is centred again only once the count falls back to zero.
			PopupFrame.VerticalOptions = _focusedInputFieldsCount > 0 ? LayoutOptions.Start : LayoutOptions.Center;
		}

		private void OnPopupScrollViewScrolled(object sender, ScrolledEventArgs e) {
			SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, PopupCloseButton);
		}

		private void OnSelectionPopupScrollViewScrolled(object sender, ScrolledEventArgs e) {
			SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, SelectionPopupCloseButton);
		}

		private void OnFilterPopupScrollViewScrolled(object sender, ScrolledEventArgs e) {
			SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, FilterPopupCloseButton);
		}
		
		private void SetPopupCloseButtonOpacityForScrollDepth(double scrollY, CommandGrid button) {
			// Opacity falls linearly over the first 100 units of scroll. A scroll of 50 gives 0.5;
			// 85 gives 0.15, which also stops the button taking taps; 150 gives -0.5, which is
			// clamped to 0.
			var opacity = 1.0 - scrollY / 100.0;
			button.Opacity = Math.Max(opacity, 0);
			button.InputTransparent = opacity < 0.2;
		}

		public void Dispose() {
			// Each reference is null-checked, so Dispose can run even if some fields were never
			// assigned.
			_subscriptionToken?.Dispose();
			CustomTitle?.Dispose();
			MapsuiMap?.Dispose();
			ShowUserMarkersButton?.Dispose();
			AdMobView?.Dispose();
		}
	}
}
