/*
 * Shows a modal share page and keeps its layout fitted to the device's safe-area insets. Insets
 * are read through IDeviceInfoService when the page is built and on each appearance, and again on
 * margin-change events while the page is visible. OnSizeAllocated picks the portrait or landscape
 * layout on every resize. GetScreenCoordinates works alone on any element.
 */
using System;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[MvxModalPresentation(WrapInNavigationPage = false)]
	public partial class ShareAppPage : MvxContentPage<ShareAppViewModel>
	{
		readonly IDeviceInfoService _deviceInfo;

		public ShareAppPage()
		{
			// Resolved from the MvvmCross container, so the service must be registered before the
			// page is constructed.
			_deviceInfo = MvvmCross.Mvx.IoCProvider.Resolve<IDeviceInfoService>();

			On<iOS>().SetModalPresentationStyle(UIModalPresentationStyle.FormSheet);

			InitializeComponent ();

			// Runs after InitializeComponent, because the named panels it sets only exist once the
			// XAML is loaded.
			UpdateSafeAreaMargins();

		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Paired with the unsubscribe in OnDisappearing, so margin changes only reach this
			// page while it is shown.
			_deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
			UpdateSafeAreaMargins();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			_deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;

		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			// Equal sides count as portrait; for example 800 by 600 shows the horizontal layout.
			if (width > height)
			{
				VerticalContent.IsVisible = false;
				HorizontalContent.IsVisible = true;
			}
			else
			{
				VerticalContent.IsVisible = true;
				HorizontalContent.IsVisible = false;
			}
		}

		void OnDeviceMarginsChanged(object sender, EventArgs e) => UpdateSafeAreaMargins();
	    
	    void UpdateSafeAreaMargins()
	    {
	        var margins = _deviceInfo.GetDeviceMargins();

	        MainThread.BeginInvokeOnMainThread(() =>
	        {
	            var topMargin = margins.Top;
	            // On iOS tablets only the top inset is kept; the others become 0.
	            var bottomMargin = (Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet) ? 0 : margins.Bottom;
	            var leftMargin = (Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet) ? 0 : margins.Left;
	            var rightMargin = (Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet) ? 0 : margins.Right;

	            // With a left inset of 44, the left margin is 10 + 44 = 54.
	            VerticalContentPanel.Margin = new Thickness(10 + leftMargin, 20 + topMargin, 10 + rightMargin, 20 + bottomMargin);
                HorizontalImage.Margin = new Thickness(10 + leftMargin, 10 + topMargin, 10, 10 + bottomMargin);
                HorizontalContentPanel.Margin = new Thickness(10, 10 + topMargin, 10 + rightMargin, 10 + bottomMargin);
                CloseButton.Margin = new Thickness(0, 10 + topMargin, 10 + rightMargin, 0);
	        });
	    }
        internal static (double x, double y) GetScreenCoordinates(VisualElement view)
        {
            var absoluteX = view.X;
            var absoluteY = view.Y;

            // Sums the X and Y of the view and each ancestor, up to and including the one whose
            // parent is FormsApp. Every ancestor below FormsApp must be a VisualElement, or the
            // cast throws.
            if (view.Parent.GetType() != typeof(FormsApp))
            {
                var parent = (VisualElement)view.Parent;
                while (parent != null)
                {
                    absoluteX += parent.X;
                    absoluteY += parent.Y;

                    if (parent.Parent.GetType() == typeof(FormsApp))
                    {
                        parent = null;
                    }
                    else
                    {
                        parent = (VisualElement)parent.Parent;
                    }
                }
            }

            return (absoluteX, absoluteY);
        }
    }
}
