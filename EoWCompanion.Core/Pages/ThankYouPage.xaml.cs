/*
 * A modal thank-you page, shown as an iOS form sheet with no navigation wrapper, that insets its
 * content panel and close button by the device's safe-area margins. Margins are applied once at
 * construction and again on each appearance. While visible, the page also reapplies them on every
 * margin-change event from the device service. A static helper sums a view's position with its
 * ancestors' to give coordinates relative to the app root.
 */
using System;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Services;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class ThankYouPage : MvxContentPage<ThankYouViewModel>
    {
        /// <summary>
        /// Resolved from the IoC container; its DeviceMarginsChanged event is subscribed only
        /// between appearing and disappearing.
        /// </summary>
        private readonly IDeviceInfoService _deviceInfo;
        public ThankYouPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            Page.SetModalPresentationStyle(On<iOS>(), UIModalPresentationStyle.FormSheet);
            InitializeComponent();
            // ContentPanel and CloseButton exist only after InitializeComponent, so margins must
            // be applied after it.
            UpdateSafeAreaMargins();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            // Reapplied here because no change events are received while the page is hidden.
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Unsubscribing stops the service's event from updating this page once it is gone.
            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e) => UpdateSafeAreaMargins();

        private void UpdateSafeAreaMargins()
        {
            var margins = _deviceInfo.GetDeviceMargins();
            MainThread.BeginInvokeOnMainThread(() =>
            {
                double top = margins.Top;
                // On iOS tablets only the top inset is kept. Example: on a phone with Top 44 and
                // Bottom 34, ContentPanel gets Thickness(10, 64, 10, 54).
                double bottom = Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet ? 0 : margins.Bottom;
                double left = Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet ? 0 : margins.Left;
                double right = Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet ? 0 : margins.Right;
                ContentPanel.Margin = new Thickness(10 + left, 20 + top, 10 + right, 20 + bottom);
                CloseButton.Margin = new Thickness(0, 10 + top, 10 + right, 0);
            });
        }

        /// <summary>
        /// Adds each ancestor's X and Y until reaching the FormsApp root; every parent in between
        /// must be a VisualElement or the cast throws. A view at (5,8) inside a layout at (10,20)
        /// under a page at (0,0) gives (15,28).
        /// </summary>
        internal static (double X, double Y) GetScreenCoordinates(VisualElement view)
        {
            var absoluteX = view.X;
            var absoluteY = view.Y;
            if (view.Parent.GetType() != typeof(FormsApp))
            {
                var parent = (VisualElement)view.Parent;
                while (parent != null)
                {
                    absoluteX += parent.X;
                    absoluteY += parent.Y;
                    if (parent.Parent.GetType() == typeof(FormsApp))
                        parent = null;
                    else
                        parent = (VisualElement)parent.Parent;
                }
            }
            return (X: absoluteX, Y: absoluteY);
        }
    }
}
