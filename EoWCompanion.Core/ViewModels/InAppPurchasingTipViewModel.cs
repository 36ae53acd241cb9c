/*
 * Handles tip purchases and optional sponsor listing. The sponsor opt-in, name and mail are read
 * from and written straight to app settings, and OnPurchaseStarted validates them before a
 * purchase when listing is enabled. A validated sponsor purchase is remembered and reported to the
 * HTTP service only after a successful purchase response; it is forgotten after any response or
 * error. Sponsor details are also passed to the core service when the view disappears and after a
 * purchase finishes.
 */
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class InAppPurchasingTipViewModel : InAppPurchasingBaseViewModel
    {
        private readonly IAppSettings _settings;
        private readonly ICoreService _coreService;
        private readonly IHttpClientService _httpClientService;

        /// <summary>
        /// Read from the host on each access, so it reflects the host's current tip products.
        /// </summary>
        public PurchasableProduct[] Products { get => HostViewModel.TipProducts; }

        /// <summary>
        /// Backed by app settings rather than a field so the choice persists; the setter notifies
        /// only on a real change, as do Name and Mail.
        /// </summary>
        public bool ListAsSponsor
        {
            get => _settings.ListAsSponsor;
            set
            {
                if (ListAsSponsor == value) return;
                _settings.ListAsSponsor = value;
                RaisePropertyChanged(() => ListAsSponsor);
            }
        }

        public string Name
        {
            get => _settings.SponsorName;
            set
            {
                if (string.Equals(Name, value)) return;
                _settings.SponsorName = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string Mail
        {
            get => _settings.SponsorMail;
            set
            {
                if (string.Equals(Mail, value)) return;
                _settings.SponsorMail = value;
                RaisePropertyChanged(() => Mail);
            }
        }

        /// <summary>
        /// Set only when a purchase starts with sponsor listing on and valid details; cleared after
        /// each purchase response and each error.
        /// </summary>
        private PurchasableProduct _sponsorPurchaseToReport;

        public MvxCommand<CheckBox> ToggleCheckboxCommand { get; }

        public InAppPurchasingTipViewModel(
            IMvxMessenger messenger,
            IUserDialogs userDialogs,
            IAppSettings settings,
            ICoreService coreService,
            IInAppPurchaseService purchaseService,
            IHttpClientService httpClientService) : base(messenger, userDialogs, purchaseService)
        {
            _settings = settings;
            _coreService = coreService;
            _httpClientService = httpClientService;

            ToggleCheckboxCommand = new MvxCommand<CheckBox>(OnToggleCheckboxCommandExecute);
        }

        /// <summary>
        /// Saves sponsor details before the base handling runs when leaving the page.
        /// </summary>
        public override void ViewDisappeared()
        {
            WriteSponsorInfo();
            base.ViewDisappeared();
        }

        protected override void PurchaseStatesUpdated()
        {
        }

        protected override void HandleInAppPurchaseResponse(InAppPurchaseResponse response)
        {
            if (response.Success && _sponsorPurchaseToReport != null)
            {
                // MicrosPrice is divided by one million to give the price in currency units, e.g.
                // 2990000 becomes 2.99.
                _httpClientService.ReportSponsoringPurchase(this.Name, this.Mail, _sponsorPurchaseToReport.Identifier, _sponsorPurchaseToReport.MicrosPrice / 1000000d, _sponsorPurchaseToReport.CurrencyCode);
            }
            _sponsorPurchaseToReport = null;
        }

        protected override void HandleErrorMessage()
        {
            _sponsorPurchaseToReport = null;
        }

        /// <summary>
        /// With sponsor listing on, the mail is checked before the name. A blank or invalid mail,
        /// or a name shorter than two characters, aborts the purchase with the matching localized
        /// message. Without listing, purchases proceed unchecked and nothing is stored for
        /// reporting.
        /// </summary>
        protected override Task OnPurchaseStarted(PurchasableProduct product, out bool abort, out string message)
        {
            if (ListAsSponsor)
            {
                if (string.IsNullOrWhiteSpace(Mail) || !IsValidMail(Mail))
                {
                    abort = true;
                    message = AppResources.InAppPurchasingViewModel_Sponsor_InvalidMail;
                    return Task.FromResult(false);
                }
                if (string.IsNullOrWhiteSpace(Name) || Name.Length < 2)
                {
                    abort = true;
                    message = AppResources.InAppPurchasingViewModel_Sponsor_InvalidName;
                    return Task.FromResult(false);
                }
                _sponsorPurchaseToReport = product;
            }
            abort = false;
            message = string.Empty;
            return Task.FromResult(true);
        }

        protected override Task OnPurchaseFinished(PurchasableProduct product)
        {
            WriteSponsorInfo();
            return Task.FromResult(true);
        }

        protected override Task OnRestoreStarted(out bool abort, out string message)
        {
            abort = false;
            message = string.Empty;
            return Task.FromResult(true);
        }

        protected override Task OnRestoreFinished()
        {
            return Task.FromResult(true);
        }

        private void OnToggleCheckboxCommandExecute(CheckBox checkBox)
        {
            checkBox.IsChecked = !checkBox.IsChecked;
        }

        private bool IsValidMail(string mail)
        {
            try
            {
                var addr = new MailAddress(mail);
                return addr.Address == mail;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Skips the call when both name and mail are empty; the opt-in flag is sent as the text
        /// "True" or "False".
        /// </summary>
        private void WriteSponsorInfo()
        {
            if (!string.IsNullOrEmpty(Name) || !string.IsNullOrEmpty(Mail))
            {
                _coreService.SetSponsorInfo(
                    new Dictionary<string, string>
                    {
                        { nameof(ListAsSponsor), ListAsSponsor.ToString() },
                        { nameof(Name), Name },
                        { nameof(Mail), Mail }
                    });
            }
        }
    }
}
