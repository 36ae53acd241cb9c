/*
 * Sets up the app at startup by filling the MvvmCross IoC container and then using it to prepare
 * app state. Settings types, platform services fetched through the Xamarin.Forms
 * DependencyService, and every creatable type whose name ends in "Repository" or "Service" are
 * registered first, because every later Resolve call depends on those registrations. The resolved
 * settings are then adjusted: purchased unlocks are expanded, the default mode is applied, and
 * ads, locale and theme are configured. Last, AppStart is built and registered as the entry point.
 */
using Xamarin.Essentials;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Json;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using System.Linq;
using System.Globalization;
using EoWCompanion.Resources;
using DLToolkit.Forms.Controls;
using EoWCompanion.Core.Repositories;
using Acr.UserDialogs;
using System.Collections.Generic;
using EoWCompanion.Core.Services;

namespace EoWCompanion.Core
{
	public class MvxApp
		: MvxApplication
	{
		public override void Initialize()
		{
			// track version changes across the app lifetime
			VersionTracking.Track();

			// register all IAppSettings implementations
			CreatableTypes()
				.Inherits<IAppSettings>()
				.AsInterfaces()
				.RegisterAsLazySingleton();

			// Init FlowListView Extension
			FlowListView.Init();

			// initialize mvvmcross plugins
			Mvx.IoCProvider.Resolve<IMvxPluginManager>().EnsurePluginLoaded<MvvmCross.Plugin.Messenger.Plugin>(true);

			// initialize dependency injections
			// - common services
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<ICoreService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<IVersionService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<IMigrationService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<IInAppBillingVerifyPurchaseEx>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<ICloudSyncService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<IFileDownloadService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<IHttpClientService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<IKeyboardService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<ISQLiteService>());
			Mvx.IoCProvider.RegisterSingleton(DependencyService.Get<IThemeService>());
			//- all constructed constructables with name 'Repository'
			CreatableTypes()
				.EndingWith("Repository")
				.AsInterfaces()
				.RegisterAsLazySingleton();
			//- all constructed constructables with name 'Service'
			CreatableTypes()
				.EndingWith("Service")
				.AsInterfaces()
				.RegisterAsLazySingleton();
			//- json converter
			Mvx.IoCProvider.RegisterType<IMvxJsonConverter, MvxJsonConverter>();
			//- user dialogs
			Mvx.IoCProvider.RegisterSingleton<IUserDialogs>(() => UserDialogs.Instance);

			// initialize common IAppSettings
			var settings = Mvx.IoCProvider.Resolve<IAppSettings>();

			// Check unlocks
			HashSet<string> purchasedUnlocks = settings.PurchasedUnlocks;
			bool settingUnlocksChanged = false;

			// For each reverse-mapping pair whose key is already purchased and whose value has an
			// entry in the forward mapping, every unlock listed for that value is yielded. For
			// example, with "A" purchased, "A" mapped to "P" and "P" mapped to {"X","Y"}, the loop
			// receives "X" and "Y".
			foreach (string unlock in Metadata.InAppPurchaseReverseUnlockMapping.Where(token => purchasedUnlocks.Contains(token.Key) && Metadata.InAppPurchaseUnlockMapping.ContainsKey(token.Value)).SelectMany(token => Metadata.InAppPurchaseUnlockMapping[token.Value]))
			{
				// Special unlock
				if (unlock == "special:RemoveAds")
				{
					// This is set whenever the special token appears, even if that token was
					// already in the purchased set.
					settings.RemoveAds = true;
				}

				// HashSet.Add returns false for a duplicate, so the flag is raised only when a new
				// unlock was actually added.
				if (purchasedUnlocks.Add(unlock))
				{
					settingUnlocksChanged = true;
				}
			}

			if (settingUnlocksChanged)
			{
				// The set is written back through the property only when the loop changed it.
				settings.PurchasedUnlocks = purchasedUnlocks;
			}

			// settings.Init needs the default mode, so the mode repository is resolved only after
			// the repository registrations above.
			var mode = Mvx.IoCProvider.Resolve<IModeDatabaseRepository>().GetDefault();
			settings.Init(mode);

			// Init MarcTron ads
			MarcTron.Plugin.CrossMTAdmob.Current.UserPersonalizedAds = settings.AllowPersonalizedAds;
			MarcTron.Plugin.CrossMTAdmob.Current.AdsId = Metadata.GetAdMobSecret(Device.RuntimePlatform, Metadata.AdMobType.Banner);
			// This must come after the unlock loop, which may have just turned on RemoveAds.
			MarcTron.Plugin.CrossMTAdmob.Current.IsEnabled = !settings.RemoveAds;

			// Set locale
			var localizeService = Mvx.IoCProvider.Resolve<ILocalizeService>();
			// On other platforms no locale is picked here, and whatever culture the localize
			// service already reports is used.
			if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
			{
				var language = settings.SelectedLanguage;
				if (!string.IsNullOrEmpty(language))
				{
					var culture = new CultureInfo(language);
					localizeService.SetLocale(culture);
				}
				else
				{
					// The device culture is reduced to its two-letter code, for example "de-AT"
					// becomes "de".
					var currentCulture = new CultureInfo(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

					// Set to en if not found
					var supportedLanguages = Metadata.SupportedLanguages;

					// The language falls back to "en" when neither the two-letter code nor the
					// culture name is listed as supported. The locale set afterwards is the
					// neutral two-letter culture unless the full culture name itself is supported.
					if (!supportedLanguages.Contains(currentCulture.TwoLetterISOLanguageName) && !supportedLanguages.Contains(currentCulture.TextInfo.CultureName))
					{
						currentCulture = new CultureInfo("en");
					}

					// To fix only show one language per lang code like "de-DE" and not "de"
					localizeService.SetLocale(!supportedLanguages.Contains(currentCulture.TextInfo.CultureName) ? new CultureInfo(currentCulture.TwoLetterISOLanguageName) : currentCulture);
				}
			}

			// Resource lookups follow the service's culture, which on non-mobile platforms was
			// never changed above.
			EoWCompanion.Core.Resources.AppResources.Culture = localizeService.GetCurrentCultureInfo();

			// Apply theme
			Mvx.IoCProvider.Resolve<IThemeService>().ApplyTheme(settings.SelectedAppTheme, true);

			// Construct main app logic
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IMvxAppStart, AppStart>();

			// AppStart is constructed only after all registrations, so its constructor
			// dependencies can be resolved.
			RegisterAppStart(Mvx.IoCProvider.Resolve<IMvxAppStart>());
		}
	}
}
