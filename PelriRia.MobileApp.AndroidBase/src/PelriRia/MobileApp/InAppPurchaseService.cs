/*
 * Buys or restores the weekly Android subscription through the cross-platform in-app billing
 * plugin, then registers the store purchase with the backend. Both public methods take the same
 * path: check billing support, connect for subscriptions, obtain a store purchase, require the
 * payload marker, post platform, purchase id, token and product id through
 * inAppSubscriptionRequest, and on a valid result send a RetrieveSubscriptionDetails message. The
 * billing connection is opened and closed inside each call. Subscribe also enables the
 * subscription on the current account and shows dialogs, while Synchronize stays silent and
 * returns false on any failure.
 */
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Accounts.Subscription;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Services;

namespace PelriRia.MobileApp
{
    public class InAppPurchaseService : IInAppPurchaseService
    {
        /// <summary>
        /// Used both as the store product to buy and as the ProductId reported to the backend,
        /// including in Synchronize for whichever purchase it picks.
        /// </summary>
        private const string SubscriptionWeekId = "pelriria.mobileapp.sub.week";
        /// <summary>
        /// Passed to PurchaseAsync and compared with the returned purchase's Payload; a purchase
        /// without this exact marker is ignored in both methods.
        /// </summary>
        private const string PayLoad = "YSPurchase";

        private readonly IMessageSender messageSender;
        private readonly IInAppSubscriptionRequest inAppSubscriptionRequest;
        private readonly IDialogService dialogService;
        private readonly IAccountProvider accountProvider;

        public InAppPurchaseService(
            IMessageSender messageSender,
            IInAppSubscriptionRequest inAppSubscriptionRequest,
            IDialogService dialogService,
            IAccountProvider accountProvider)
        {
            this.messageSender = messageSender;
            this.inAppSubscriptionRequest = inAppSubscriptionRequest;
            this.dialogService = dialogService;
            this.accountProvider = accountProvider;
        }
        /// <summary>
        /// Returns true only when the store purchase and the backend validation both succeed; an
        /// unsupported platform, failed connection, missing or mismatched payload, invalid result
        /// or any exception gives false.
        /// </summary>
        public async Task<bool> Subscribe()
        {
            if (!CrossInAppBilling.IsSupported)
                return false;

            var billing = CrossInAppBilling.Current;
            try
            {
                bool connected = await billing.ConnectAsync(ItemType.Subscription);
                if (!connected)
                {
                    //Couldn't connect
                    return false;
                }
                var purchase = await billing.PurchaseAsync(SubscriptionWeekId, ItemType.Subscription, PayLoad);
                if(purchase !=null && purchase.Payload == PayLoad)
                {
                    var savemodel = new SaveInAppSubscription
                    {
                        Platform = "Android",
                        PurchaseId = purchase.Id,
                        PurchaseToken = purchase.PurchaseToken,
                        ProductId = SubscriptionWeekId
                    };
                    var result = await inAppSubscriptionRequest.CreateSubscriptionGooglePlayAsync(savemodel);
                    if (result.IsValid)
                    {
                        // The local account is enabled at once, while the sent command asks
                        // through the message bus for the full subscription details.
                        accountProvider.CurrentAccount.EnableSubscription();
                        messageSender.Send(new PelriRia.MobileApp.Business.Accounts.Subscription.Commands.RetrieveSubscriptionDetails());
                        dialogService.ShowAlertDialog("Abonnement réussi !", "Bravo ! Vous avez maintenant accès à l'integralité de notre catalogue ! Bonne lecture !", "Ok");
                        return true;
                    }
                }
            }
            catch (InAppBillingPurchaseException pur)
            {
                // InAppBillingPurchaseException is caught before the general handler, so store
                // errors never show the generic dialog; AlreadyOwned triggers a sync command, and
                // any other store error is dropped silently and ends in false.
                if(pur.PurchaseError == PurchaseError.AlreadyOwned)
                messageSender.Send(new PelriRia.MobileApp.Business.Accounts.Subscription.Commands.SyncSubscriptionWithInApp());
            }
            catch (Exception)
            {
                // Reached for any other failure, such as the backend call throwing.
                dialogService.ShowAlertDialog("Une erreur imprevue est survenue", "Si le probleme persiste veuillez contacter notre service support", "Ok");
            }
            finally
            {
                //Disconnect, it is okay if we never connected
                await billing.DisconnectAsync();
            }

            return false;
        }

        /// <summary>
        /// Re-registers an existing store subscription with the backend without touching the local
        /// account or showing dialogs; every exception is swallowed and the disconnect in finally
        /// also runs after the early return.
        /// </summary>
        public async Task<bool> Synchronize()
        {
            if (!CrossInAppBilling.IsSupported)
                return false;

            var billing = CrossInAppBilling.Current;
            try
            {
                bool connected = await billing.ConnectAsync(ItemType.Subscription);
                if (!connected)
                {
                    //Couldn't connect
                    return false;
                }
                var purchases = await billing.GetPurchasesAsync(ItemType.Subscription);
                if(purchases.Any())
                {
                    // Only the purchase with the latest TransactionDateUtc is considered; if it
                    // lacks the payload marker, older purchases that carry it are not tried and
                    // the method returns false.
                    var purchase = purchases.OrderByDescending(o => o.TransactionDateUtc).FirstOrDefault();
                    if (purchase != null && purchase.Payload == PayLoad)
                    {
                        var savemodel = new SaveInAppSubscription
                        {
                            Platform = "Android",
                            PurchaseId = purchase.Id,
                            PurchaseToken = purchase.PurchaseToken,
                            ProductId = SubscriptionWeekId
                        };
                        var result = await inAppSubscriptionRequest.CreateSubscriptionGooglePlayAsync(savemodel);
                        if (result.IsValid)
                        {
                            messageSender.Send(new PelriRia.MobileApp.Business.Accounts.Subscription.Commands.RetrieveSubscriptionDetails());
                            return true;
                        }
                    }
                }
            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            return false;
        }
    }
}
