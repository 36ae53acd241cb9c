/*
 * Presents subscription offers by grouping the host's subscription products into
 * PurchasableSubscription entries according to the metadata grouping. It keeps their purchased
 * flags in step with the host's products and starts a purchase with whichever product in a group
 * is selected. It also loads localized subscription terms text from bundled legal resources and
 * shows a one-time tab hint after a server check. It can open legal pages or the platform's
 * subscription management. Prepare must build Subscriptions before PurchaseStatesUpdated runs,
 * because that method walks the array.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using EoWCompanion.Resources;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;
using Xamarin.Forms;
using EoWCompanion.Core.Resources;

namespace EoWCompanion.Core.ViewModels
{
    public class InAppPurchasingSubscriptionViewModel : InAppPurchasingBaseViewModel
    {
        private readonly IAppSettings _settings;
        private readonly IHttpClientService _httpClientService;

        protected override bool IsSubscriptionPage { get => true; }

        private PurchasableSubscription[] subscriptions;
        public PurchasableSubscription[] Subscriptions
        {
            get => subscriptions;
            // Arrays compare by reference here, so assigning the same array instance again raises
            // no change notification.
            private set { if (Equals(subscriptions, value)) return; subscriptions = value; RaisePropertyChanged(() => Subscriptions); }
        }

        private bool showInfo;
        public bool ShowInfo
        {
            get => showInfo;
            private set { if (showInfo == value) return; showInfo = value; RaisePropertyChanged(() => ShowInfo); }
        }

        private bool showTabInfo;
        public bool ShowTabInfo
        {
            get => showTabInfo;
            private set { if (showTabInfo == value) return; showTabInfo = value; RaisePropertyChanged(() => ShowTabInfo); }
        }
        /// <summary>
        /// Flattened terms text, set once in the constructor; null when neither the localized nor
        /// the fallback resource exists.
        /// </summary>
        public string SubscriptionTerms { get; }

        public MvxAsyncCommand<PurchasableSubscription> SubscribeCommand { get; }
        public MvxCommand ManageSubscriptionsCommand { get; }
        public MvxCommand<RadioButton> ToggleRadioButtonCommand { get; }
        public MvxCommand ShowInfoCommand { get; }
        public MvxCommand HideInfoCommand { get; }
        public MvxCommand HideTabInfoCommand { get; }
        public MvxCommand ShowTermsOfServiceCommand { get; }
        public MvxCommand ShowPrivacyPolicyCommand { get; }

        public InAppPurchasingSubscriptionViewModel(
            IAppSettings settings,
            IMvxMessenger messenger,
            IUserDialogs userDialogs,
            ICoreService coreService,
            IHttpClientService httpClientService,
            IMvxNavigationService navigationService,
            IInAppPurchaseService purchaseService) : base(messenger, userDialogs, purchaseService)
        {
            _settings = settings;
            _httpClientService = httpClientService;
            // Tries the language-specific resource first, e.g. "de.SubscriptionTerms.Android" for
            // a German UI on Android, and falls back to "SubscriptionTerms.Android" when that one
            // is missing or yields an empty string.
            var subscriptionTerms = GetSubscriptionTerms($"{CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower()}.SubscriptionTerms.{DeviceInfo.Platform}");
            this.SubscriptionTerms = !string.IsNullOrEmpty(subscriptionTerms) ? subscriptionTerms : GetSubscriptionTerms($"SubscriptionTerms.{DeviceInfo.Platform}");

            // Buys the first product marked IsSelected within the chosen subscription group,
            // routing it through the inherited PurchaseCommand.
            SubscribeCommand = new MvxAsyncCommand<PurchasableSubscription>(
                async sub => await PurchaseCommand.ExecuteAsync(sub.Products.First(p => p.IsSelected)));

            ManageSubscriptionsCommand = new MvxCommand(coreService.LaunchManageAppSubscriptions);

            ToggleRadioButtonCommand = new MvxCommand<RadioButton>(OnToggleRadioButtonCommandExecute);

            ShowInfoCommand = new MvxCommand(() => ShowInfo = true);

            HideInfoCommand = new MvxCommand(() => ShowInfo = false);

            HideTabInfoCommand = new MvxCommand(() => ShowTabInfo = false);

            ShowTermsOfServiceCommand = new MvxCommand(() =>
                navigationService.Navigate<LegalContentViewModel, string[]>(
                    new string[] { AppResources.ViewCell_TermsOfService, "TermsOfService" }));

            ShowPrivacyPolicyCommand = new MvxCommand(() =>
                navigationService.Navigate<LegalContentViewModel, string[]>(
                    new string[] { AppResources.ViewCell_PrivacyPolicy, "PrivacyPolicy" }));
        }

        public override void Prepare(InAppPurchasingRootViewModel hostViewModel)
        {
            var products = hostViewModel.SubscriptionProducts;
            // Each metadata group keeps only the host products whose Identifier its Value lists;
            // e.g. a group listing three identifiers, two of which the host offers, becomes one
            // subscription with those two products, and a group with no offered products is
            // dropped.
            Subscriptions = Metadata.SubscriptionGrouping
                .Select(group => (group, matchingProducts: products.Where(p => group.Value.Contains(p.Identifier)).ToArray()))
                .Where(a => a.matchingProducts.Any())
                .Select(a => new PurchasableSubscription(a.group.Key, a.matchingProducts))
                .ToArray();

            // Subscriptions is already built here, before base.Prepare and the
            // PurchaseStatesUpdated call that iterates it.
            base.Prepare(hostViewModel);

            PurchaseStatesUpdated();

            // Runs in the background after a 3 second delay. The hint appears only if it was never
            // shown before and the HTTP service allows it. The flag is saved at once so the hint
            // appears only once, and it hides itself after 30 seconds.
            Task.Run(async () =>
            {
                await Task.Delay(3000);
                if (!_settings.PurchaseTabInfoShownOnce && await _httpClientService.AllowShowSubscriptionTabInfo())
                {
                    ShowTabInfo = true;
                    _settings.PurchaseTabInfoShownOnce = true;
                    await Task.Delay(30000);
                    ShowTabInfo = false;
                }
            });
        }

        /// <summary>
        /// Copies each product's Purchased flag from the host product with the same Identifier,
        /// then marks a group purchased when any of its products is.
        /// </summary>
        protected override void PurchaseStatesUpdated()
        {
            foreach (var sub in Subscriptions)
            {
                foreach (var subProduct in sub.Products)
                {
                    subProduct.Purchased = HostViewModel.SubscriptionProducts.First(p => p.Identifier == subProduct.Identifier).Purchased;
                }
                sub.Purchased = sub.Products.Any(p => p.Purchased);
            }
        }

        /// <summary>
        /// The subscription page adds no handling of purchase responses or errors, and its purchase
        /// and restore hooks let each operation continue with an empty message.
        /// </summary>
        protected override void HandleInAppPurchaseResponse(InAppPurchaseResponse response)
        {
        }

        protected override void HandleErrorMessage()
        {
        }

        protected override Task OnPurchaseStarted(PurchasableProduct product, out bool abort, out string message)
        {
            abort = false;
            message = string.Empty;
            return Task.FromResult(true);
        }

        protected override Task OnPurchaseFinished(PurchasableProduct product)
        {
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

        /// <summary>
        /// Flips the radio button's checked state directly from the command.
        /// </summary>
        private void OnToggleRadioButtonCommandExecute(RadioButton radioButton)
        {
            radioButton.IsChecked = !radioButton.IsChecked;
        }

        /// <summary>
        /// Returns null when the resource does not exist. Otherwise it removes carriage returns,
        /// line feeds and tabs and collapses runs of spaces, so "A\r\n\t   B" becomes "A B".
        /// </summary>
        private string GetSubscriptionTerms(string file)
        {
            var stream = ResourceAccess.GetLegalStreamForName(file);
            if (stream == null)
            {
                return null;
            }

            using (var sr = new StreamReader(stream))
            {
                var result = sr.ReadToEnd()?.Replace("\r", string.Empty)?.Replace("\n", string.Empty)?.Replace("\t", string.Empty);
                // One Replace pass only shortens a run of spaces, so the loop repeats until no
                // double space remains; three spaces become two, then one.
                while (result.Contains("  "))
                {
                    result = result.Replace("  ", " ");
                }
                return result;
            }
        }
    }
}
