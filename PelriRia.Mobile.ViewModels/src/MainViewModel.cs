/*
 * Runs the main screen's start-up work. On Initialize it subscribes to background-download
 * messages, so each downloaded product gets an error handler. It then checks the device licence
 * and deletes books whose rights have expired. A download error publishes an OfflineRemoved event
 * and shows an alert. The licence check is throttled by a timestamp kept in secure storage, and a
 * rejected device leads to logout and the authentication screen. ViewDestroy undoes the
 * subscription and the handler registration, while the remaining public methods forward to
 * navigation or to the notifications handler.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using PelriRia.Mobile.ViewModels.Helpers;
using MvvmCross.Logging;
using PelriRia.MobileApp.Business.Reporting;
using MvvmCross.Navigation;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Infrastructure.LocalBookStorage;
using Microsoft.AppCenter.Crashes;
using PelriRia.MobileApp.Business.LicenseManagement.Services;
using PelriRia.MobileApp.Business.Models;
using Xamarin.Essentials;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Tracking.Events;
using Xamarin.Forms;
using PelriRia.Mobile.ViewModels.Models;

namespace PelriRia.Mobile.ViewModels
{
    public class MainViewModel : BaseNavigationViewModel
    {
        private IAccountProvider _accountProvider;
        private BookFilesCleaner _bookFilesCleaner;
        private ILicenseManagementService _licenseManagementService;
        private IPelririaHardware _hardware;
        private IDevice _device;
        private IProductFileService _productFileService;
        private IDialogService _dialogService;
        /// <summary>
        /// CheckAndCleanDevice compares this value with the TotalSeconds elapsed since the stored
        /// LastLicenseCheck date, so with 3 a check stored 10 seconds ago is due again because 10
        /// &gt; 3.
        /// </summary>
        private const float NumberOfMilisecondsAllowedBetweenLicenseChecks = 3;
        private readonly IMessageSender _messageSender;
        /// <summary>
        /// Holds the product id from the latest StartBackgroundDownload message; it is the fallback
        /// id in OnDownloadErrorOccured and the key that ViewDestroy unregisters.
        /// </summary>
        private int _productCurrentlyReading;

        public string Token { get { return _accountProvider.CurrentAccount.Token; } }

        public MainViewModel(IMvxNavigationService navigationService, IAccountProvider accountProvider, IMvxLogProvider mvxLogProvider, BookFilesCleaner bookFilesCleaner, ILicenseManagementService licenseManagementService, IProductFileService productFileService, IPelririaHardware hardware, IDevice device, IDialogService dialogService, IMessageSender messageSender):
            base(mvxLogProvider, navigationService)
        {
            _messageSender = messageSender;
            _productFileService = productFileService;
            _dialogService = dialogService;
            _hardware = hardware;
            _device = device;
            _bookFilesCleaner = bookFilesCleaner;
            _accountProvider = accountProvider;
            _licenseManagementService = licenseManagementService;
        }

        public override async Task Initialize()
        {
            // Unsubscribing first keeps a repeated Initialize on the same instance from adding a
            // second handler, which would register the error callback twice for each message.
            MessagingCenter.Instance.Unsubscribe<object, ProductFileService.DownloadProductBackgroundMessage>(this, "StartBackgroundDownload");
            MessagingCenter.Instance
                .Subscribe<object, ProductFileService.DownloadProductBackgroundMessage>(this, "StartBackgroundDownload", (s, downl) => {
                    // Only the latest download is remembered, so ViewDestroy acts on the most
                    // recent product id.
                    _productCurrentlyReading = downl.ProductId;
                    // Registers the error callback for this product, so a failed download calls
                    // OnDownloadErrorOccured.
                    _productFileService.Register(downl.ProductId, new ErrorOccuredOnDownload(OnDownloadErrorOccured));
                });

            await base.Initialize();

            // Runs only after base initialization has finished; CheckAndCleanDevice catches and
            // reports its own exceptions, so a failed licence check does not make Initialize
            // throw.
            await CheckAndCleanDevice();
        }

        private void OnDownloadErrorOccured(object sender, DownloadErrorEventArgs e)
        {
            // The event args may carry a null ProductId, in which case the id from the last
            // download message is used; the event is published for the current account's id.
            _messageSender.Publish(new OfflineRemoved() { UserId = _accountProvider.CurrentAccount.Id, ProductId = e.ProductId ?? _productCurrentlyReading });

            _dialogService.ShowAlertDialog(LocalizedText("DownloadErrorOccured"),
                    LocalizedText("DownloadErrorDescription"),
                    LocalizedText("OK"));
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Removes the handler registered under _productCurrentlyReading, then drops the
            // message subscription so this instance stops reacting to download messages.
            _productFileService.Remove(_productCurrentlyReading, new ErrorOccuredOnDownload(OnDownloadErrorOccured));
            MessagingCenter.Instance.Unsubscribe<object, ProductFileService.DownloadProductBackgroundMessage>(this, "StartBackgroundDownload");
            base.ViewDestroy(viewFinishing);
        }

        private async Task CheckAndCleanDevice()
        {
            try
            {
                // The date is stored as DateTime.ToString() text and read back with
                // Convert.ToDateTime, so both steps depend on the current culture's date format.
                var lastDeviceCheckDateString = await SecureStorage.GetAsync("LastLicenseCheck");
                var dateTime = DateTime.Now;

                // On the first run the current time is stored and dateTime stays at now, so
                // timeDiff is about 0, but the check below still runs because the stored string
                // was empty.
                if (string.IsNullOrEmpty(lastDeviceCheckDateString))
                    await SecureStorage.SetAsync("LastLicenseCheck", DateTime.Now.ToString());
                else
                    dateTime = Convert.ToDateTime(lastDeviceCheckDateString);

                var timeDiff = (DateTime.Now - dateTime).TotalSeconds;
                var interval = TimeSpan.FromMilliseconds(NumberOfMilisecondsAllowedBetweenLicenseChecks);
                // Example: if the stored date is 2 seconds old, timeDiff is 2, which is not above
                // 3, so the check is skipped until the next start.
                if (string.IsNullOrEmpty(lastDeviceCheckDateString) || timeDiff > NumberOfMilisecondsAllowedBetweenLicenseChecks)
                {
                    // Expired books are deleted and the timestamp is refreshed only when the
                    // device is validated; otherwise the stored date stays old, so the next start
                    // checks again.
                    if (await CheckDevice())
                    {
                        await _bookFilesCleaner.DeleteExpiredRightsBooks(_accountProvider.CurrentAccount.Id);
                        await SecureStorage.SetAsync("LastLicenseCheck", DateTime.Now.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Not a critical exception so we just log it
                ex.Report("CheckAndCleanDevice", "MainViewModel", null, "### Error while checking device license and cleaning expired books.");
            }
        }

        /// <summary>
        /// Returns true only on Validated; MaxDeviceCount and any other result except FileAccessErrorOccured
        /// show a dialog whose button logs out, and FileAccessErrorOccured fails silently.
        /// </summary>
        private async Task<bool> CheckDevice()
        {
            // Maps the hardware and device details into the model that the licence service's
            // AllowDevice takes.
            var result = await _licenseManagementService.AllowDevice(DeviceInfosMapper.MapToDeviceInfosModel(_hardware, _device));

            if (result != CheckDeviceResult.Validated)
            {
                if (result == CheckDeviceResult.MaxDeviceCount)
                    _dialogService.ShowAlertDialog(this.LocalizedTextForType<HomeViewModel>("CheckDevice_MaxAccountTitle"),
                    this.LocalizedTextForType<HomeViewModel>("CheckDevice_MaxAccountDescription"),
                    this.LocalizedTextForType<HomeViewModel>("CheckDevice_MaxAccountButton"),
                    OnAuthError);
                else if (result != CheckDeviceResult.FileAccessErrorOccured)
                {
                    _dialogService.ShowAlertDialog(this.LocalizedTextForType<HomeViewModel>("CheckAuth_ExpiredTitle"),
                    this.LocalizedTextForType<HomeViewModel>("CheckAuth_ExpiredDescription"),
                    this.LocalizedTextForType<HomeViewModel>("CheckAuth_ExpiredButton"),
                    OnAuthError);
                }

                return false;
            }

            return true;
        }

        private void OnAuthError()
        {
            // Runs from the dialog button; it clears the current account and then starts
            // navigation to the authentication screen without awaiting it.
            _accountProvider.LogOut();
            navigationService.Navigate<AuthenticationViewModel>();
        }

        public async Task ShowMenu()
        {
            // Awaits each navigation in turn, so the menu is shown first and the home page second.
            await navigationService.Navigate<MenuViewModel>();
            await navigationService.Navigate<HomeViewModel>();
        }

        public async Task BackHome()
        {
            await navigationService.Navigate<HomeViewModel>();
        }

        public Task HandleNotificationClick(NotificationDataModel data)
        {
            // Delegates to the shared NotificationsHandler and returns its task as is.
            return NotificationsHandler.HandleNotificationClick(data);
        }
    }
}
