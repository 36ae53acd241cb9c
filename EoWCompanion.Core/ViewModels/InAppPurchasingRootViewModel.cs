/*
 * Container page for in-app purchases. Initialize loads all available products, marks each as
 * purchased from the app settings, and splits them into subscription, unlock and tip lists ordered
 * by the metadata identifier list. LoadTabs then navigates to one child page per non-empty list
 * plus the redeem-code page, passing this instance so each child's Prepare can subscribe to the
 * three events. While the view is visible, it listens on the messenger for purchase responses and
 * error messages, shows them as alerts and relays them to the children through those events.
 * Children call UpdatePurchaseState after a purchase or restore.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.Services;
using EoWCompanion.Resources;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class InAppPurchasingRootViewModel : MvxViewModel
    {
        private readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly IMvxMessenger _messenger;
        private readonly IUserDialogs _userDialogs;
        private readonly IAppSettings _settings;
        private readonly IInAppPurchaseService _purchaseService;
        private readonly IMvxNavigationService _navigationService;

        private readonly IProgressDialog _progressDialog;

        public event EventHandler PurchaseStatesUpdated;
        public event InAppPurchaseResponseEventHandler InAppPurchaseResponseReceived;
        public event EventHandler ErrorMessageReceived;

        #region Props

        private PurchasableProduct[] _subscriptionProducts;
        public PurchasableProduct[] SubscriptionProducts
        {
            get => _subscriptionProducts;
            set
            {
                if (Equals(_subscriptionProducts, value))
                    return;
                
                _subscriptionProducts = value;
                RaisePropertyChanged();
            }
        }

        private PurchasableProduct[] _unlockProducts;
        public PurchasableProduct[] UnlockProducts
        {
            get => _unlockProducts;
            set
            {
                if (Equals(_unlockProducts, value))
                    return;
                
                _unlockProducts = value;
                RaisePropertyChanged();
            }
        }

        private PurchasableProduct[] _tipProducts;
        public PurchasableProduct[] TipProducts
        {
            get => _tipProducts;
            set
            {
                if (Equals(_tipProducts, value))
                    return;
                
                _tipProducts = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Ctor

        public InAppPurchasingRootViewModel(IMvxMessenger messenger, IUserDialogs userDialogs, IAppSettings settings, IInAppPurchaseService purchaseService, IMvxNavigationService navigationService)
        {
            _messenger = messenger;
            _userDialogs = userDialogs;
            _settings = settings;
            _purchaseService = purchaseService;
            _navigationService = navigationService;

            // Cancel only hides the dialog; the loading work in Initialize keeps running.
            _progressDialog = userDialogs.Progress(new ProgressDialogConfig {
                Title = AppResources.ProgressDialog_Loading,
                IsDeterministic = false,
                AutoShow = false,
                CancelText = AppResources.ProgressDialog_CancelText_Hide,
                OnCancel = () =>
                {
                    if (_progressDialog.IsShowing)
                        _progressDialog.Hide();
                }
            });
        }

        #endregion

        #region Methods

        public override async Task Initialize()
        {
            await base.Initialize();

            try
            {
                _progressDialog.Show();
                // Set here as well as in ViewAppeared, so LoadTabs below can create the child
                // pages even if Initialize finishes before the view appears. Whichever LoadTabs
                // call first finds products loaded does the navigation.
                _isVisible = true;

                var allPurchases = (await _purchaseService.GetAllAvailableProductsAsync()).ToArray();
                foreach (var purchase in allPurchases)
                    purchase.Purchased = IsPurchased(purchase.Identifier);

                // Each product falls into exactly one list: subscriptions regardless of IsTip,
                // then non-tips, then tips.
                SubscriptionProducts = allPurchases.Where(p => p.IsSubscription).OrderBy(p => GetProductIndex(p.Identifier)).ToArray();
                UnlockProducts = allPurchases.Where(p => !p.IsTip && !p.IsSubscription).OrderBy(p => GetProductIndex(p.Identifier)).ToArray();
                TipProducts = allPurchases.Where(p => p.IsTip && !p.IsSubscription).OrderBy(p => GetProductIndex(p.Identifier)).ToArray();

                await LoadTabs();
            }
            catch (Exception e)
            {
                _logger.Error(e);
                _messenger.Publish(new ErrorMessage(this, e.Message, e));
            }
            finally
            {
                if (_progressDialog.IsShowing)
                    _progressDialog.Hide();
                
                // Raised even after a failure, so listeners refresh with whatever state was
                // reached.
                PurchaseStatesUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        private MvxSubscriptionToken _inAppPurchaseResponseSubscriptionToken;
        private MvxSubscriptionToken _errorMessageSubscriptionToken;
        /// <summary>
        /// Text and time of the last alert actually shown, used to suppress repeated purchase
        /// responses.
        /// </summary>
        private (string Message, DateTime Time)? _lastMessageAndTime;
        private bool _isVisible;
        private bool _childsLoaded;
        
        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // The null check keeps repeated ViewAppeared calls from subscribing twice.
            // ViewDisappeared clears the token, so the next appearance subscribes again with a
            // strong reference.
            if (_inAppPurchaseResponseSubscriptionToken == null)
            {
                _inAppPurchaseResponseSubscriptionToken = _messenger.SubscribeOnMainThread<InAppPurchaseResponse>(response =>
                {
                    // Children get every response, even those whose alert is suppressed below.
                    InAppPurchaseResponseReceived?.Invoke(this, response);

                    // Suppress same messages within 5 seconds
                    if (_lastMessageAndTime == null || _lastMessageAndTime.Value.Message != response.Message || (DateTime.Now - _lastMessageAndTime?.Time)?.TotalSeconds > 5)
                    {
                        // An alert appears when none was shown yet, the text differs, or more than
                        // 5 seconds passed since the last shown alert. For example, the same text
                        // at 0 s, 3 s and 6 s shows alerts at 0 s and 6 s, because the timestamp
                        // only moves when an alert is shown.
                        _userDialogs.AlertAsync(response.Message, response.Success ? AppResources.AlertDialog_Title_State : AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                        _lastMessageAndTime = (response.Message, DateTime.Now);
                    }
                }, MvxReference.Strong);
            }

            if (_errorMessageSubscriptionToken == null)
            {
                _errorMessageSubscriptionToken = _messenger.SubscribeOnMainThread<ErrorMessage>(error =>
                {
                    ErrorMessageReceived?.Invoke(this, EventArgs.Empty);
                    _userDialogs.AlertAsync(error.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                }, MvxReference.Strong);
            }

            _isVisible = true;
            // Creates the child pages on the first appearance if Initialize has already loaded
            // products. Later calls do nothing because _childsLoaded is set.
            LoadTabs();
        }
        
        public override void ViewDisappearing()
        {
            _isVisible = false;
            base.ViewDisappearing();
        }

        public override void ViewDisappeared()
        {
            if (_inAppPurchaseResponseSubscriptionToken != null)
                _messenger.Unsubscribe<InAppPurchaseResponse>(_inAppPurchaseResponseSubscriptionToken);

            if (_errorMessageSubscriptionToken != null)
                _messenger.Unsubscribe<ErrorMessage>(_errorMessageSubscriptionToken);
            
            _inAppPurchaseResponseSubscriptionToken = null;
            _errorMessageSubscriptionToken = null;

            base.ViewDisappeared();
        }

        /// <summary>
        /// Recomputes Purchased for subscription and unlock products only; tip products keep their
        /// flags. Assumes Initialize has assigned both arrays.
        /// </summary>
        internal void UpdatePurchaseState()
        {
            foreach (var purchase in SubscriptionProducts)
            {
                purchase.Purchased = IsPurchased(purchase.Identifier);
            }
            foreach (var purchase in UnlockProducts)
            {
                purchase.Purchased = IsPurchased(purchase.Identifier);
            }

            PurchaseStatesUpdated?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region In-App-Purchase

        private async Task LoadTabs()
        {
            // Runs at most once. It needs the view visible, the children not yet created and at
            // least one non-empty product list.
            if (_isVisible && !_childsLoaded && ((SubscriptionProducts != null && SubscriptionProducts.Any()) || (UnlockProducts != null && UnlockProducts.Any()) || TipProducts != null && TipProducts.Any()))
            {
                // Set before the first await, so a second call arriving during the delays does not
                // navigate again.
                _childsLoaded = true;

                if (SubscriptionProducts != null && SubscriptionProducts.Any())
                {
                    await Task.Delay(100);
                    await _navigationService.Navigate<InAppPurchasingSubscriptionViewModel, InAppPurchasingRootViewModel>(this);
                }
                if (UnlockProducts != null && UnlockProducts.Any())
                {
                    await Task.Delay(100);
                    await _navigationService.Navigate<InAppPurchasingUnlockViewModel, InAppPurchasingRootViewModel>(this);
                }
                if (TipProducts != null && TipProducts.Any())
                {
                    await Task.Delay(100);
                    await _navigationService.Navigate<InAppPurchasingTipViewModel, InAppPurchasingRootViewModel>(this);
                }
                
                await Task.Delay(100);
                // The redeem-code page is always added last, whenever any product list is
                // non-empty.
                await _navigationService.Navigate<InAppPurchasingRedeemCodeViewModel, InAppPurchasingRootViewModel>(this);
            }
        }

        /// <summary>
        /// Position of the identifier in the metadata list, used as the sort key. For example, with
        /// the list [A, B, C], C gives 2 and an identifier not in the list gives 3, so unknown
        /// products sort after known ones.
        /// </summary>
        private int GetProductIndex(string identifier)
        {
            int counter = 0;
            foreach (var item in Metadata.InAppPurchaseAllProductIdentifiers)
            {
                if (identifier == item)
                    break;
                counter++;
            }

            return counter;
        }
        
        /// <summary>
        /// A product counts as purchased only if it has an unlock mapping, passes the
        /// subscription-group check, and every mapped unlock is present in settings.
        /// </summary>
        private bool IsPurchased(string product)
        {
            if (!Metadata.InAppPurchaseUnlockMapping.ContainsKey(product))
                return false;

            var uniqueIdentifier = Metadata.InAppPurchaseUnlockMapping[product];
            // Products in that subscription group also need IsAboUnlock set in settings.
            if (Metadata.SubscriptionGrouping["com.zalvavex.eowcompanion.subglobalunlockall"].Contains(product) && !_settings.IsAboUnlock)
                return false;
            
            foreach (var unlock in uniqueIdentifier)
            {
                // This entry is backed by the RemoveAds setting rather than the PurchasedUnlocks
                // list.
                if (unlock == "special:RemoveAds")
                {
                    if (!_settings.RemoveAds)
                        return false;
                }
                else if (!_settings.PurchasedUnlocks.Contains(unlock))
                    return false;
            }
            // Also reached when the mapping holds no unlocks, which counts as purchased.
            return true;
        }
        #endregion
    }
}
