/*
 * Keeps the signed-in account for the app, loading it lazily from the account repository on the
 * first read of CurrentAccount and caching it in a field. When no account is stored and guest mode
 * is on, reads return a new guest model with id GuestId, whose tracking id comes from the guest
 * tracking id provider. Assigning CurrentAccount persists the value, publishes Authenticated for a
 * non-null value, sends the user's identity to the tracker and AppCenter, and then has the
 * provider forget the guest tracking id. LogOut clears storage and the cache, so the next read
 * goes back to storage. Only the CurrentAccount getter and setter take the lock.
 */
using System;
using System.Linq;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Tracking.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Helpers;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;

namespace PelriRia.MobileApp.Infrastructure.Authentication
{
    public class AccountProvider : IAccountProvider
    {
        public const int GuestId = 0;

        /// <summary>
        /// Cached account. While it stays null, each CurrentAccount read queries storage again.
        /// </summary>
        private CurrentAccountModel currentAccount;
        private readonly IAccountRepository accountStorage;
        private readonly IMobileAppTracker mobileAppTracker;
        private readonly IGuestTrackingIdProvider guestTrackingIdProvider;
        private readonly IMessageSender messageSender;
        /// <summary>
        /// Serializes loading and assigning currentAccount inside the CurrentAccount accessors.
        /// </summary>
        private readonly object locked = new object();
        /// <summary>
        /// Off by default, so unless EnableGuestMode is called, a read with no stored account
        /// returns null.
        /// </summary>
        private bool guestEnabled = false;

        public AccountProvider(IAccountRepository accountStorage, IMobileAppTracker mobileAppTracker, IGuestTrackingIdProvider guestTrackingIdProvider, IMessageSender messageSender)
        {
            this.guestTrackingIdProvider = guestTrackingIdProvider;
            this.messageSender = messageSender;
            this.mobileAppTracker = mobileAppTracker;
            this.accountStorage = accountStorage;
        }

        public void EnableGuestMode()
        {
            guestEnabled = true;
        }

        public void DisableGuestMode()
        {
            guestEnabled = false;
        }

        /// <summary>
        /// With guest mode on and no stored account, CurrentAccount returns the guest model, so
        /// this is true for guests as well.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                return CurrentAccount != null;
            }
        }

        public void LogOut()
        {
            try
            {
                // Storage is cleared only when an account is cached. A storage or tracker error is
                // reported, and the cache is still reset below.
                if(currentAccount!= null)
                    accountStorage.DeleteAll();
                mobileAppTracker.SetExistingUser(false);
                mobileAppTracker.MeasureSession();
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }

            currentAccount = null;
        }

        public bool IsGuestUser
        {
            get
            {
                // True only when guest mode is on and nothing is cached. Because the field is read
                // directly, a stored account that has not been loaded yet still counts as guest
                // until CurrentAccount is read.
                if (!guestEnabled)
                {
                    return false;
                }
                if (currentAccount == null)
                {
                    return true;
                }

                return false;
            }
        }

        public CurrentAccountModel CurrentAccount
        {
            get
            {
                lock (locked)
                {
                    try
                    {
                        if (currentAccount == null)
                        {
                            // Takes the first stored account, if any. Authenticated is published
                            // only on the read that loads it, not on later cached reads.
                            currentAccount = accountStorage.All().FirstOrDefault();
                            if (currentAccount != null)
                                messageSender.Publish<PelriRia.MobileApp.Business.Accounts.Events.Authenticated>(new PelriRia.MobileApp.Business.Accounts.Events.Authenticated());
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed load is reported and swallowed, and the guest fallback below
                        // still applies.
                        ErrorReportingUtility.Report(ex);
                    }
                    // The guest model is built fresh on every read and never cached, so the
                    // provider is asked for the guest tracking id each time.
                    if (currentAccount == null && guestEnabled)
                    {
                        return new CurrentAccountModel{Id = GuestId,
                                                    Email = "",
                                                    ImageUrl = "https://images.example/Content/imgv3/default/default_user.png",
                                                    Token = "",
                                                    TrackingId = guestTrackingIdProvider.GetGuestTackingId(),
                                                    UserName = "Guest"};
                    }
                    return currentAccount;
                }
            }
            set
            {
                lock (locked)
                {
                    // The field is set before persisting, so the cache keeps the new value even if
                    // the update or the tracking calls below throw.
                    currentAccount = value;
                    try
                    {
                        ((IModelStorage<CurrentAccountModel, AccountEntity>)accountStorage).Update(currentAccount);
                        if (currentAccount != null)
                            messageSender.Publish<PelriRia.MobileApp.Business.Accounts.Events.Authenticated>(new PelriRia.MobileApp.Business.Accounts.Events.Authenticated());
                        AppCenterHelper.AppCenterIdentify(this);
                        mobileAppTracker.SetUserId(currentAccount.Id.ToString());
                        mobileAppTracker.SetUserEmail(currentAccount.Email);
                        mobileAppTracker.SetUserName(currentAccount.UserName);
                        mobileAppTracker.SetExistingUser(true);
                        mobileAppTracker.MeasureAction("Authentication");
                        mobileAppTracker.MeasureSession();
                        // Runs last, after the user id, email and name have been sent to the
                        // tracker.
                        guestTrackingIdProvider.ForgetGuestTackingId();
                    }
                    catch (Exception ex)
                    {
                        ErrorReportingUtility.Report(ex);
                    }
                }
            }
        }

    }
}
