/*
 * Hosts the sponsor section. On initialization it opens two SponsorViewModel pages with different
 * entry filters and then the purchase page, in that order, before downloading the sponsor list.
 * The two filtered pages receive this instance in their navigation parameter. The downloaded list
 * is published through Sponsors, and DataLoaded then fires whether or not the download succeeded.
 * SetCurrentTabViewModel records the visible page, which decides the SearchType shown in the title
 * view.
 */
using Acr.UserDialogs;
using static EoWCompanion.Core.Controls.CustomTitleView;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Resources;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace EoWCompanion.Core.ViewModels
{
    public class SponsorRootViewModel : MvxViewModel
    {
        #region Fields

        private readonly IUserDialogs _userDialogs;
        private readonly IHttpClientService _httpClientService;
        private readonly IMvxNavigationService _navigationService;
        private ISimpleTitleTabViewModel _activeTabViewModel;
        private Sponsor[] _sponsors;

        #endregion

        #region Properties

        /// <summary>
        /// Search is offered only when the active page implements ISimpleTitleTabViewModel; any
        /// other page, or none, gives None.
        /// </summary>
        public SearchType SearchType
        {
            get
            {
                if (ActiveTabViewModel == null)
                {
                    return SearchType.None;
                }

                return SearchType.Default;
            }
        }

        public ISimpleTitleTabViewModel ActiveTabViewModel
        {
            get { return _activeTabViewModel; }
            private set
            {
                if (object.Equals(_activeTabViewModel, value))
                {
                    return;
                }

                _activeTabViewModel = value;
                // SearchType is derived from the active page, so its notification is raised
                // together with the property's own.
                RaisePropertyChanged(nameof(SearchType));
                RaisePropertyChanged(nameof(ActiveTabViewModel));
            }
        }

        /// <summary>
        /// Gets the app ID of this app.
        /// </summary>
        public static string SponsorAppID { get; } = "com.ZalvaVex.EoWCompanion";

        /// <summary>
        /// Null until a download succeeds, and unchanged if the download fails.
        /// </summary>
        public Sponsor[] Sponsors
        {
            get { return _sponsors; }
            private set
            {
                if (object.Equals(_sponsors, value))
                {
                    return;
                }

                _sponsors = value;
                RaisePropertyChanged(nameof(Sponsors));
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised once at the end of Initialize, after both success and failure, so handlers should
        /// allow for Sponsors being null.
        /// </summary>
        public event EventHandler DataLoaded;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance <see cref="SponsorRootViewModel"/>.
        /// </summary>
        /// <param name="userDialogs">The current <see cref="IUserDialogs"/>.</param>
        /// <param name="httpClientService">The current <see cref="IHttpClientService"/>.</param>
        /// <param name="navigationService">The current <see cref="IMvxNavigationService"/>.</param>
        public SponsorRootViewModel(IUserDialogs userDialogs, IHttpClientService httpClientService, IMvxNavigationService navigationService)
        {
            _userDialogs = userDialogs;
            _httpClientService = httpClientService;
            _navigationService = navigationService;
        }

        #endregion


        #region Methods

        public override async Task Initialize()
        {
            await base.Initialize();

            await Task.Delay(100);

            // Each filtered page gets a tuple of this root, a title, an icon file name and an
            // entry filter. This filter keeps entries whose App matches SponsorAppID ignoring
            // case; an entry with no App never matches, because null does not equal the lowered
            // id.
            await _navigationService.Navigate<SponsorViewModel, (SponsorRootViewModel, string, string, Func<SponsorEntry, bool>)>((
                    this,
                    AppResources.SponsorPage_ThisApp,
                    "Sponsor_App.png",
                    (e) =>
                    {
                        return e.App?.ToLower() == SponsorAppID.ToLower();
                    })
                );

            // This filter accepts every entry.
            await _navigationService.Navigate<SponsorViewModel, (SponsorRootViewModel, string, string, Func<SponsorEntry, bool>)>((
                    this,
                    AppResources.SponsorPage_AllApps,
                    "Sponsor_All.png",
                    (e) =>
                    {
                        return true;
                    })
                );

            // Each navigation is awaited, so the pages open as this-app, all-apps, then purchase.
            await _navigationService.Navigate<SponsorPurchaseViewModel>();

            try
            {
                await Task.Delay(100);
                // After ConfigureAwait(false), the Sponsors assignment and the DataLoaded event
                // may run on a thread other than the caller's.
                var result = await _httpClientService.GetSponsors().ConfigureAwait(false);
                Sponsors = result;
            }
            catch
            {
                // Any exception from the download ends up here and is shown as a generic alert;
                // Sponsors keeps its previous value.
                _userDialogs.Alert(AppResources.SponsorRootViewModel_Initialize_DownloadError_Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
            }

            DataLoaded?.Invoke(this, new EventArgs());
        }

        public void SetCurrentTabViewModel(IMvxViewModel viewModel)
        {
            // A page that does not implement ISimpleTitleTabViewModel becomes null here, which
            // switches SearchType to None.
            ActiveTabViewModel = viewModel as ISimpleTitleTabViewModel;
        }

        #endregion
    }
}
