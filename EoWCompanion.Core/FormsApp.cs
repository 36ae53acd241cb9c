using System.Collections.Generic;
using System.Linq;
using EoWCompanion.Core.Converters;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using MvvmCross;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace EoWCompanion.Core
{
	// The Xamarin.Forms application of the core: the app-wide resources, and where the pages stand.
	public class FormsApp : Application
	{
		/// <summary>
		/// Set once the platform has started the application
		/// </summary>
		public static bool ApplicationLoaded { get; private set; }

		/// <summary>
		/// ResourceDictionary.Add throws for a key already present, so each key here is added once.
		/// </summary>
		public FormsApp()
		{
			// theme colours: these defaults stand until IThemeService.ApplyTheme puts those of the selected theme
			Resources.Add("DarkBackgroundColor", Color.FromHex("#1E2A24"));
			Resources.Add("DarkerBackgroundColor", Color.FromHex("#14201A"));
			Resources.Add("DefaultTextColor", Color.FromHex("#FFFFFF"));
			Resources.Add("TextColor", Color.FromHex("#FFFFFF"));
			Resources.Add("LightTextColor", Color.FromHex("#B8C4BE"));
			Resources.Add("AlternativeDisabledColor", Color.FromHex("#7A8580"));
			Resources.Add("PrimaryColor", Color.FromHex("#3D7A5C"));
			Resources.Add("PrimaryDarkColor", Color.FromHex("#2A5A43"));
			Resources.Add("AccentColor", Color.FromHex("#E0B13C"));
			Resources.Add("HighlightColor", Color.FromHex("#E0B13C"));
			Resources.Add("ErrorColor", Color.FromHex("#D9534F"));
			Resources.Add("DisableAllMapFilterColor", Color.FromHex("#D9534F"));
			Resources.Add("EnableAllMapFilterColor", Color.FromHex("#5CB85C"));

			// converters the pages look up
			Resources.Add(nameof(FlowColumnWidthConverter), new FlowColumnWidthConverter());
			Resources.Add(nameof(EmptyToVisibilityConverter), new EmptyToVisibilityConverter());
			Resources.Add(nameof(NegateBooleanConverter), new NegateBooleanConverter());
			Resources.Add(nameof(MapLevelColorConverter), new MapLevelColorConverter());
			Resources.Add(nameof(MapEntryToEmbeddedResourceTypePathConverter), new MapEntryToEmbeddedResourceTypePathConverter());

			// MvxApp applied the selected theme before this application existed
			if (Mvx.IoCProvider.TryResolve<IThemeService>(out var themeService) && themeService != null && Mvx.IoCProvider.TryResolve<IAppSettings>(out var settings))
				themeService.ApplyTheme(settings.SelectedAppTheme, true);
		}

		/// <summary>
		/// The counter rises before ApplicationLoaded is set and Start is published, so subscribers
		/// see the new count.
		/// </summary>
		protected override void OnStart()
		{
			var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
			settings.AppStartCounter++;
			ApplicationLoaded = true;
			PublishStatus(AppStatus.StatusChange.Start);
		}

		protected override void OnSleep()
		{
			PublishStatus(AppStatus.StatusChange.Sleep);
		}

		protected override void OnResume()
		{
			PublishStatus(AppStatus.StatusChange.Resume);
		}

		/// <summary>
		/// The navigation page the shown pages are pushed on (the flyout's detail)
		/// </summary>
		public static NavigationPage GetCurrentNavigationPage()
		{
			// Last, so the innermost navigation page when one is nested in another.
			return ShownPages().OfType<NavigationPage>().LastOrDefault();
		}

		/// <summary>
		/// The view model of the page shown in the current navigation page
		/// </summary>
		public static IMvxViewModel GetCurrentActiveViewModel()
		{
			// Null when there is no navigation page or its page isn't an IMvxPage.
			return (GetCurrentNavigationPage()?.CurrentPage as IMvxPage)?.ViewModel;
		}

		public static T GetCurrentActiveViewModel<T>() where T : class, IMvxViewModel
		{
			return GetCurrentActiveViewModel() as T;
		}

		public static T GetCurrentActivePage<T>() where T : Page
		{
			// The innermost shown page of type T, null if none.
			return ShownPages().OfType<T>().LastOrDefault();
		}

		private static IEnumerable<Page> ShownPages()
		{
			// Walks from MainPage into the shown child: a flyout's Detail, a navigation or tabbed
			// page's CurrentPage; stops at any other page.
			for (var page = Current?.MainPage; page != null; )
			{
				yield return page;
				page = page is FlyoutPage flyout ? flyout.Detail : page is NavigationPage navigation ? navigation.CurrentPage : (page as TabbedPage)?.CurrentPage;
			}
		}

		private void PublishStatus(AppStatus.StatusChange status)
		{
			// Resolve throws if no messenger is registered when a status is published.
			Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new AppStatus(this, status));
		}
	}
}
