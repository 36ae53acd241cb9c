/*
 * Lists online resources from the repository and ranks them by how their language relates to the
 * chosen or current UI language. A selected resource opens in the system browser using app theme
 * colours.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
	public class OnlineResourcesViewModel : SearchableRepositoryDataViewModel<OnlineResource>
	{
		public MvxCommand<OnlineResource> NavigateToResourceCommand { get; }

		public OnlineResourcesViewModel(IAppSettings settings, IOnlineResourcesDatabaseRepository databaseRepository)
			: base(settings, databaseRepository)
		{
			NavigateToResourceCommand = new MvxCommand<OnlineResource>(OnNavigateToResourceCommandExecute);
		}

		protected override async Task DataLoaded()
		{
			await base.DataLoaded();

			// IsActiveLanguage is true only for items whose rank is 0, meaning their language
			// matches the UI language.
			foreach (var res in AllData)
				res.IsActiveLanguage = ValueByLanguageCode(res.Language) == 0;
		}
		/// <summary>
		/// Sorts by rank and then by name, so UI-language items come first and English ones second.
		/// </summary>
		protected override IOrderedEnumerable<OnlineResource> OrderData(IEnumerable<OnlineResource> data)
		{
			return data.OrderBy(d => ValueByLanguageCode(d.Language))
				.ThenBy(d => d.Name);
		}


		private void OnNavigateToResourceCommandExecute(OnlineResource res)
		{
			var url = res.Url;

			var launchOptions = new BrowserLaunchOptions
			{
				LaunchMode = BrowserLaunchMode.SystemPreferred,
				TitleMode = BrowserTitleMode.Show,
				PreferredToolbarColor = (Color)Application.Current.Resources["PrimaryDarkColor"],
				PreferredControlColor = (Color)Application.Current.Resources["DefaultTextColor"]
			};

			Browser.OpenAsync(url, launchOptions);
		}
		/// <summary>
		/// Returns 0 for the selected language, or for the current UI culture's language if none is
		/// set, and 1 for "en". Any other code gets the sum of its character values, e.g. "de"
		/// gives 100 + 101 = 201, which places other languages after English.
		/// </summary>
		private int ValueByLanguageCode(string lang)
		{
			var lngc = appSettings.SelectedLanguage;
			var clsettings = !string.IsNullOrEmpty(lngc)
				? new CultureInfo(lngc)
				: Thread.CurrentThread.CurrentUICulture;

			if (string.Equals(clsettings.TwoLetterISOLanguageName, lang, StringComparison.InvariantCultureIgnoreCase))
				return 0;

			return lang == @"en" ? 1 : lang.Sum(c => c);
		}
	}
}
