/*
 * Lists guides from the guide repository, grouped and searchable through the generic base class,
 * and opens the one the user picks. The overrides define how guides are grouped by their Group
 * value and how guides and groups are ordered. NavigateToGuideCommand sends locked guides to the
 * purchase page, web links to the system browser and everything else to GuideViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    /// <summary>
    /// ViewModel for the guides selection page.
    /// </summary>
    public class GuideSelectionViewModel : GroupingSearchableRepositoryDataViewModel<GuideGroup, Guide>
    {
        #region Fields

        private readonly IMvxNavigationService _navigationService;

        #endregion

        #region Properties

        public MvxAsyncCommand<Guide> NavigateToGuideCommand { get; }

        #endregion

        #region Constructors

        public GuideSelectionViewModel(IAppSettings appSettings, IMvxNavigationService navigationService, IGuideDatabaseRepository guideDatabaseRepository)
            : base(appSettings, guideDatabaseRepository)
        {
            _navigationService = navigationService;
            NavigateToGuideCommand = new MvxAsyncCommand<Guide>(OnNavigateToGuideCommandExecute);
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Each GuideGroup is filled with the guides sharing one Group value, in their input order.
        /// The groups come out in the order their values first appear.
        /// </summary>
        protected override IEnumerable<GuideGroup> GroupData(IEnumerable<Guide> data)
        {
            var groups = data.GroupBy(d => d.Group);

            foreach (var i in groups)
            {
                var group = new GuideGroup();
                foreach (var guide in i)
                {
                    group.Add(guide);
                }

                yield return group;
            }
        }

        /// <summary>
        /// Ungrouped guides sort by Title, while groups sort by their Group value.
        /// </summary>
        protected override IOrderedEnumerable<Guide> OrderUngroupData(IEnumerable<Guide> data)
        {
            return data.OrderBy(d => d.Title);
        }

        protected override IOrderedEnumerable<GuideGroup> OrderGroupData(IEnumerable<GuideGroup> group)
        {
            return group.OrderBy(g => g.Group);
        }

        #endregion

        #region Command methods

        private async Task OnNavigateToGuideCommandExecute(Guide guide)
        {
            // The lock check comes first, so a locked guide goes to the purchase page even when
            // its content is a web link.
            if (guide.IsLocked)
            {
                await _navigationService.Navigate<InAppPurchasingRootViewModel>();
            }
            else if (guide.ContentFile.StartsWith("http://") || guide.ContentFile.StartsWith("https://"))
            {
                var link = guide.ContentFile;
                // The toolbar and control colors come from the application's resource dictionary.
                // The casts require PrimaryDarkColor and DefaultTextColor to exist and to hold
                // Color values.
                await Browser.OpenAsync(link, new BrowserLaunchOptions()
                {
                    LaunchMode               = BrowserLaunchMode.SystemPreferred,                    
                    TitleMode                = BrowserTitleMode.Show,
                    PreferredToolbarColor    = (Color)Application.Current.Resources["PrimaryDarkColor"],
                    PreferredControlColor    = (Color)Application.Current.Resources["DefaultTextColor"]
	            });
            }
            else
            {
                await _navigationService.Navigate<GuideViewModel, Guide>(guide);
            }
        }

        #endregion
    }
}
