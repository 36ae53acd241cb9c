/*
 * Base for the purchase pages hosted by InAppPurchasingRootViewModel. Its purchase and restore
 * commands run a subclass start hook, show a shared progress dialog, call the purchase service and
 * then ask the host to recompute purchase states. Prepare must run before either command, because
 * both use HostViewModel and the host's events are only subscribed there. Failures are logged and
 * published as ErrorMessage on the messenger rather than shown here; the host shows them as alerts
 * while its view is visible. Subclasses supply the start and finish hooks and react to the host's
 * three events.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.Services;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public abstract class InAppPurchasingBaseViewModel : MvxViewModel<InAppPurchasingRootViewModel>
    {
        private readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
        
        #region Props

        protected InAppPurchasingRootViewModel HostViewModel
        {
            get => _hostViewModel;
            private set
            {
                if (Equals(_hostViewModel, value))
                    return;

                _hostViewModel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Subclasses that show subscriptions return true. The value is passed to
        /// RestoreUnlockAsync and adds an extra iOS hint to restore errors.
        /// </summary>
        protected virtual bool IsSubscriptionPage => false;
        
        protected IMvxMessenger Messenger { get; }
        protected IUserDialogs UserDialogs { get; }

        /* Stores */
        protected IInAppPurchaseService PurchaseService { get; }

        /* Dialogs */
        protected IProgressDialog ProgressDialog { get; }

        /* Commands */
        public MvxAsyncCommand<PurchasableProduct> PurchaseCommand { get; }
        public MvxAsyncCommand RestoreCommand { get; }

        #endregion

        #region Ctor

        private InAppPurchasingRootViewModel _hostViewModel;

        protected InAppPurchasingBaseViewModel(IMvxMessenger messenger, IUserDialogs userDialogs, IInAppPurchaseService purchaseService)
        {
            Messenger = messenger;
            UserDialogs = userDialogs;
            PurchaseService = purchaseService;

            // Created once with AutoShow off, so it stays hidden until a command sets its title
            // and calls Show.
            ProgressDialog = userDialogs.Progress(new ProgressDialogConfig() {
                Title = AppResources.ProgressDialog_Loading,
                IsDeterministic = false,
                AutoShow = false
            });

            PurchaseCommand = new MvxAsyncCommand<PurchasableProduct>(OnPurchaseCommandExecute);
            RestoreCommand = new MvxAsyncCommand(OnRestoreCommandExecute);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Receives the host as the navigation parameter and forwards its three events to the
        /// abstract handlers below.
        /// </summary>
        public override void Prepare(InAppPurchasingRootViewModel hostViewModel)
        {
            HostViewModel = hostViewModel;
            HostViewModel.PurchaseStatesUpdated += (sender, args) => PurchaseStatesUpdated();
            HostViewModel.InAppPurchaseResponseReceived += (sender, response) => HandleInAppPurchaseResponse(response);
            HostViewModel.ErrorMessageReceived += (sender, args) => HandleErrorMessage();
        }

        protected abstract void PurchaseStatesUpdated();
        protected abstract void HandleInAppPurchaseResponse(InAppPurchaseResponse response);
        protected abstract void HandleErrorMessage();

        private async Task OnPurchaseCommandExecute(PurchasableProduct purchase)
        {
            try
            {
                // The hook fills abort and message before returning its task. When abort is true,
                // the message is shown as an error alert and the purchase service is never called.
                await OnPurchaseStarted(purchase, out var abort, out var message);
                if (abort)
                {
                    UserDialogs.Alert(message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                    // Returning here still runs the finally block, so OnPurchaseFinished is called
                    // for aborted and failed purchases too.
                    return;
                }

                ProgressDialog.Title = AppResources.ProgressDialog_PurchaseProduct;
                ProgressDialog.Show();

                await PurchaseService.PurchaseAsync(purchase.Identifier);
                // Reached only when PurchaseAsync completes without throwing. The host then
                // recomputes Purchased flags and raises PurchaseStatesUpdated.
                HostViewModel.UpdatePurchaseState();
            }
            catch (Exception e)
            {
                _logger.Error(e);
                // The host's ErrorMessage subscription turns this into an alert and raises
                // ErrorMessageReceived.
                Messenger.Publish(new ErrorMessage(this, e.Message, e));
            }
            finally
            {
                // Checked because the dialog may never have been shown, for example after an abort
                // or an exception in the start hook.
                if (ProgressDialog.IsShowing)
                    ProgressDialog.Hide();

                await OnPurchaseFinished(purchase);
            }
        }
        protected abstract Task OnPurchaseStarted(PurchasableProduct product, out bool abort, out string message); 
        protected abstract Task OnPurchaseFinished(PurchasableProduct product);

        private async Task OnRestoreCommandExecute()
        {
            try
            {
                await OnRestoreStarted(out var abort, out var message);
                if (abort)
                {
                    UserDialogs.Alert(message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                    return;
                }
                
                ProgressDialog.Title = AppResources.ProgressDialog_RestoringPurchases;
                ProgressDialog.Show();

                await PurchaseService.RestoreUnlockAsync(false, IsSubscriptionPage);
                HostViewModel.UpdatePurchaseState();
            }
            catch (Exception e)
            {
                _logger.Error(e);
                var messageBuilder = new System.Text.StringBuilder();
                messageBuilder.AppendLine(e.Message);

                // On iOS subscription pages, a blank line and the extra restore hint are appended
                // to the error text. AppendLine of Environment.NewLine yields the empty line
                // between them.
                if (IsSubscriptionPage && Device.RuntimePlatform == Device.iOS)
                {
                    messageBuilder.AppendLine(System.Environment.NewLine);
                    messageBuilder.AppendLine(AppResources.InAppPurchase_ErrorSubscriptionRestore);
                }
                Messenger.Publish(new ErrorMessage(this, messageBuilder.ToString(), e));
            }
            finally
            {
                if (ProgressDialog.IsShowing)
                    ProgressDialog.Hide();

                // Runs after every restore attempt, including aborted and failed ones.
                await OnRestoreFinished();
            }
        }
        protected abstract Task OnRestoreStarted(out bool abort, out string message);
        protected abstract Task OnRestoreFinished();

        #endregion
    }
}
