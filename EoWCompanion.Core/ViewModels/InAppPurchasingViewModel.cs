/*
 * View model for a screen that lists in-app products, split into unlock products and tip products,
 * and lets the user buy or restore them, optionally attaching sponsor details to a tip purchase.
 * On its first appearance it loads the products on a background task, marks each one purchased
 * from the app settings and sorts them by their position in a metadata identifier list. A tip
 * bought while ListAsSponsor is on is held in a field until the purchase-response message arrives;
 * that handler, subscribed in ViewAppeared, passes it to the HTTP client service and then clears
 * it. Sponsor name, mail and flag live in app settings and are synced with the core service on
 * appearing, after each purchase attempt and on disappearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NLog;
using Xamarin.Forms;
using Metadata = EoWCompanion.Resources.Metadata;

namespace EoWCompanion.Core.ViewModels
{
    public class InAppPurchasingViewModel : MvxViewModel
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        private readonly IMvxMessenger _messenger;
        private readonly IUserDialogs _userDialogs;
        private readonly IAppSettings _settings;
        private readonly ICoreService _coreService;
        private readonly IInAppPurchaseService _purchaseService;
        private readonly IHttpClientService _httpClientService;

        private readonly IProgressDialog _progressDialog;
        private PurchasableProduct _sponsorPurchaseToReport;

        private bool _isLoaded;

        private MvxSubscriptionToken _inAppPurchaseResponseSubscriptionToken;

        private MvxSubscriptionToken _errorMessageSubscriptionToken;

        /// <summary>
        /// True while the shared progress dialog is not showing, and also when it is null. Show and
        /// Hide do not notify bindings, so every caller raises this property itself after changing
        /// the dialog.
        /// </summary>
        public bool AllowExecution => _progressDialog?.IsShowing != true;

        private bool _showLoading;
        public bool ShowLoading
        {
            get => _showLoading;
            private set
            {
                // ShowInfoBackground is derived from this value, so it is notified as well.
                if (_showLoading == value) return;
                _showLoading = value;
                RaisePropertyChanged(() => ShowInfoBackground);
                RaisePropertyChanged(() => ShowLoading);
            }
        }

        public bool ShowMessage => !String.IsNullOrEmpty(Message);

        private string _message;
        public string Message
        {
            get => _message;
            private set
            {
                // ShowMessage and ShowInfoBackground both derive from Message, so all three are
                // raised together.
                if (String.Equals(_message, value)) return;
                _message = value;
                RaisePropertyChanged(() => ShowMessage);
                RaisePropertyChanged(() => ShowInfoBackground);
                RaisePropertyChanged(() => Message);
            }
        }

        public bool ShowInfoBackground => ShowLoading || ShowMessage;

        public bool ContainsUnlockProducts => UnlockProducts != null && UnlockProducts.Length > 0;

        private PurchasableProduct[] _unlockProducts;
        public PurchasableProduct[] UnlockProducts
        {
            get => _unlockProducts;
            set
            {
                // Equals on arrays compares references, so assigning a new array with the same
                // contents still raises the notifications.
                if (Equals(_unlockProducts, value)) return;
                _unlockProducts = value;
                RaisePropertyChanged(() => ContainsUnlockProducts);
                RaisePropertyChanged(() => UnlockProducts);
            }
        }

        public bool ContainsTipProducts => TipProducts != null && TipProducts.Length > 0;

        private PurchasableProduct[] _tipProducts;
        public PurchasableProduct[] TipProducts
        {
            get => _tipProducts;
            set
            {
                if (Equals(_tipProducts, value)) return;
                _tipProducts = value;
                RaisePropertyChanged(() => ContainsTipProducts);
                RaisePropertyChanged(() => TipProducts);
            }
        }

        /// <summary>
        /// ListAsSponsor, Name and Mail have no backing field and read and write the app settings
        /// directly.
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
                if (String.Equals(Name, value)) return;
                _settings.SponsorName = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string Mail
        {
            get => _settings.SponsorMail;
            set
            {
                if (String.Equals(Mail, value)) return;
                _settings.SponsorMail = value;
                RaisePropertyChanged(() => Mail);
            }
        }

        public MvxAsyncCommand<string> PurchaseCommand { get; }

        public MvxAsyncCommand RestoreCommand { get; }

        public MvxCommand<CheckBox> ToggleCheckboxCommand { get; }

        public InAppPurchasingViewModel(IMvxMessenger messenger,
                                        IUserDialogs userDialogs,
                                        IAppSettings settings,
                                        ICoreService coreService,
                                        IInAppPurchaseService purchaseService,
                                        IHttpClientService httpClientService)
        {
            _messenger = messenger;
            _userDialogs = userDialogs;
            _settings = settings;
            _coreService = coreService;
            _purchaseService = purchaseService;
            _httpClientService = httpClientService;

            // A single dialog is created hidden and reused by purchase and restore, which only
            // change its Title before showing it.
            _progressDialog = _userDialogs.Progress(new ProgressDialogConfig()
            {
                Title = AppResources.ProgressDialog_Loading,
                IsDeterministic = false,
                AutoShow = false
            });

            PurchaseCommand = new MvxAsyncCommand<string>(OnPurchaseCommandExecute);
            RestoreCommand = new MvxAsyncCommand(OnRestoreCommandExecute);
            ToggleCheckboxCommand = new MvxCommand<CheckBox>(OnToggleCheckboxCommandExecute);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // _isLoaded is set only after a successful load, so a failed load is tried again on
            // the next appearance.
            if (_isLoaded == false)
            {
                // Not awaited, so the sponsor info below is applied at once while products load,
                // and property changes inside are raised from a worker thread.
                Task.Run(async () =>
                {
                    try
                    {
                        Message = AppResources.ProgressDialog_LoadingProducts;
                        ShowLoading = true;
                        await RaisePropertyChanged(() => AllowExecution);

                        var products = (await _purchaseService.GetAllAvailableProductsAsync()).ToArray();

                        // The Purchased flag comes from the settings via IsPurchased, not from the
                        // store service.
                        foreach (var p in products)
                            p.Purchased = IsPurchased(p.Identifier);

                        // Identifiers missing from the metadata list get an index equal to its
                        // length, so they sort after all listed ones; OrderBy is stable, so those
                        // keep the service's order.
                        UnlockProducts = products.Where(p => p.IsTip == false)
                                                 .OrderBy(p => GetProductIndex(p.Identifier))
                                                 .ToArray();

                        TipProducts = products.Where(p => p.IsTip)
                                              .OrderBy(p => GetProductIndex(p.Identifier))
                                              .ToArray();

                        _isLoaded = true;
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e);

                        // The error is only shown as an alert if the ErrorMessage subscription
                        // from ViewAppeared is active at that moment.
                        _messenger.Publish(new ErrorMessage(this, e.Message, e));
                    }
                    finally
                    {
                        // The loading state stays visible at least 250 ms, and AllowExecution is
                        // raised a further 250 ms after it is cleared.
                        await Task.Delay(250);

                        if (ShowLoading) ShowLoading = false;
                        if (ShowMessage) Message = null;

                        await Task.Delay(250);
                        await RaisePropertyChanged(() => AllowExecution);
                    }
                });
            }

            // Values stored in the core service override the settings. The keys match those
            // written by WriteSponsorInfo, where the flag is stored as "True" or "False" for
            // Convert.ToBoolean to read back.
            var sponsorInfo = _coreService.GetSponsorInfo();
            if (sponsorInfo != null && sponsorInfo.Any())
            {
                if (sponsorInfo.ContainsKey("ListAsSponsor"))
                {
                    var listAsSponsor = Convert.ToBoolean(sponsorInfo["ListAsSponsor"]);

                    if (ListAsSponsor != listAsSponsor)
                        ListAsSponsor = listAsSponsor;
                }

                if (sponsorInfo.ContainsKey("Name") && Name != sponsorInfo["Name"])
                    Name = sponsorInfo["Name"];

                if (sponsorInfo.ContainsKey("Mail") && Mail != sponsorInfo["Mail"])
                    Mail = sponsorInfo["Mail"];
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Both tokens are kept in fields so ViewDisappeared can unsubscribe them; the handlers
            // run on the main thread.
            _inAppPurchaseResponseSubscriptionToken = _messenger.SubscribeOnMainThread<InAppPurchaseResponse>(response =>
            {
                // Prices are in micros, so for example 2990000 becomes 2.99 in the given currency
                // code.
                if (response.Success && _sponsorPurchaseToReport != null)
                {
                    _httpClientService.ReportSponsoringPurchase(Name, Mail, _sponsorPurchaseToReport.Identifier,
                        _sponsorPurchaseToReport.MicrosPrice / 1000000d, _sponsorPurchaseToReport.CurrencyCode);
                }

                // Cleared whether or not the purchase succeeded, so a later purchase cannot report
                // an earlier product.
                _sponsorPurchaseToReport = null;

                // The alert is not awaited; the title shows whether the response was a success or
                // an error.
                _userDialogs.AlertAsync(response.Message,
                    response.Success
                        ? AppResources.AlertDialog_Title_State
                        : AppResources.AlertDialog_Title_Error,
                    AppResources.AlertDialog_Action_OK);
            });

            _errorMessageSubscriptionToken = _messenger.SubscribeOnMainThread<ErrorMessage>(error =>
            {
                // A failure also drops the pending sponsor report, so it is only sent after a
                // successful response.
                _sponsorPurchaseToReport = null;

                _userDialogs.AlertAsync(error.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
            });
        }

        public override void ViewDisappeared()
        {
            // Sponsor details are saved before the message handlers are removed.
            WriteSponsorInfo();

            _messenger.Unsubscribe<InAppPurchaseResponse>(_inAppPurchaseResponseSubscriptionToken);
            _messenger.Unsubscribe<ErrorMessage>(_errorMessageSubscriptionToken);

            base.ViewDisappeared();
        }

        private async Task OnPurchaseCommandExecute(string identifier)
        {
            try
            {
                // Sponsor checks apply only to tip identifiers and only when ListAsSponsor is on.
                // If loading never succeeded, TipProducts is null and Any throws, which the catch
                // turns into an error message.
                if (TipProducts.Any(p => p.Identifier == identifier) && ListAsSponsor)
                {
                    // Mail must be non-blank and pass IsValidMail.
                    if (string.IsNullOrWhiteSpace(Mail) || IsValidMail(Mail) == false)
                    {
                        _userDialogs.Alert(AppResources.InAppPurchasingViewModel_Sponsor_InvalidMail, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                        return;
                    }

                    // A name needs at least two characters, and whitespace-only names are
                    // rejected.
                    if(string.IsNullOrWhiteSpace(Name) || Name.Length < 2)
                    {
                        _userDialogs.Alert(AppResources.InAppPurchasingViewModel_Sponsor_InvalidName, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                        return;
                    }

                    // Stored before PurchaseAsync so the response handler can find it when the
                    // result message arrives.
                    _sponsorPurchaseToReport = TipProducts.First(p => p.Identifier == identifier);
                }

                _progressDialog.Title = AppResources.ProgressDialog_PurchaseProduct;
                _progressDialog.Show();
                await RaisePropertyChanged(() => AllowExecution);

                // The outcome is delivered through the InAppPurchaseResponse message rather than a
                // return value.
                await _purchaseService.PurchaseAsync(identifier);

                // Only unlock products are refreshed; tip products keep the flags set during
                // loading.
                UpdatePurchaseState();
            }
            catch (Exception e)
            {
                _logger.Error(e);

                _messenger.Publish(new ErrorMessage(this, e.Message, e));
            }
            finally
            {
                // The early validation returns also pass through here; the dialog was never shown
                // in that case, hence the IsShowing check.
                if (_progressDialog.IsShowing) _progressDialog.Hide();

                await Task.Delay(200);

                await RaisePropertyChanged(() => AllowExecution);

                // Runs on every path, so the entered sponsor details are saved even when
                // validation rejected the purchase.
                WriteSponsorInfo();
            }
        }

        private async Task OnRestoreCommandExecute()
        {
            try
            {
                _progressDialog.Title = AppResources.ProgressDialog_RestoringPurchases;
                _progressDialog.Show();
                await RaisePropertyChanged(() => AllowExecution);

                // Restored unlocks are expected in the settings afterwards, since
                // UpdatePurchaseState reads them from there.
                await _purchaseService.RestoreUnlockAsync();

                UpdatePurchaseState();
            }
            catch (Exception e)
            {
                _logger.Error(e);

                _messenger.Publish(new ErrorMessage(this, e.Message, e));
            }
            finally
            {
                if (_progressDialog.IsShowing) _progressDialog.Hide();

                await Task.Delay(200);

                await RaisePropertyChanged(() => AllowExecution);
            }
        }

        private void OnToggleCheckboxCommandExecute(CheckBox checkBox)
        {
            // Flips the check box passed as the command parameter.
            checkBox.IsChecked = !checkBox.IsChecked;
        }

        private void UpdatePurchaseState()
        {
            foreach (var p in UnlockProducts)
                p.Purchased = IsPurchased(p.Identifier);
        }

        /// <summary>
        /// Linear search for the identifier's position. With the list [a, b, c], "b" gives 1 and an
        /// unknown "x" gives 3, the list length.
        /// </summary>
        private int GetProductIndex(string identifier)
        {
            var i = 0;

            foreach (var productIdentifier in Metadata.InAppPurchaseAllProductIdentifiers)
            {
                if (identifier == productIdentifier)
                    return i;
                i++;
            }

            return i;
        }

        /// <summary>
        /// A product counts as purchased only if every unlock identifier mapped to it is owned. The
        /// "special:RemoveAds" entry checks the RemoveAds setting instead of PurchasedUnlocks.
        /// Products without a mapping are never purchased, while a mapping with an empty list
        /// counts as purchased.
        /// </summary>
        private bool IsPurchased(string product)
        {
            if (Metadata.InAppPurchaseUnlockMapping.ContainsKey(product) == false)
                return false;

            foreach (var unlockIdentifier in Metadata.InAppPurchaseUnlockMapping[product])
            {
                if (unlockIdentifier == "special:RemoveAds")
                {
                    if (_settings.RemoveAds == false)
                        return false;
                }
                else if (_settings.PurchasedUnlocks.Contains(unlockIdentifier) == false)
                    return false;
            }

            return true;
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
        /// Writes nothing while both name and mail are empty; otherwise all three keys are written
        /// together, the flag as "True" or "False".
        /// </summary>
        private void WriteSponsorInfo()
        {
            if (String.IsNullOrEmpty(Name) == false || String.IsNullOrEmpty(Mail) == false)
            {
                _coreService.SetSponsorInfo(new Dictionary<string, string>()
                {
                    {"ListAsSponsor", ListAsSponsor.ToString()},
                    {"Name", Name},
                    {"Mail", Mail}
                });
            }
        }
    }
}
