/*
 * Decides when to show an in-app rating dialog and keeps a per-account record of the user's
 * activity and answers. TrySetActionDoneForAppRating counts qualifying actions into a stored
 * AppRatingModel. TryShowAppRatingPopup later reads that model and, if ShouldShowAppRatingPopup
 * agrees, shows a three-button dialog whose callbacks write the user's choice back to the same
 * model. Both paths read their rules from GetRatingPopinSettings, which prefers the server copy
 * and caches it locally for when the request fails. Analytics events are sent when the dialog is
 * shown and for each button tap.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Models;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Services.Concretes
{
    public class AppRatingService : IAppRatingService
    {
        private readonly IAccountProvider accountProvider;
        private readonly IAppRatingStorage appRatingStorage;
        private readonly IAppRatingSettingStorage appRatingSettingStorage;
        private readonly IDialogService dialogService;
        private readonly IMobileAppRequest mobileAppRequest;
        private readonly IAnalyticService analyticService;

        /// <summary>
        /// Both storages come from the same data gateway, so the per-account model and the settings
        /// cache are kept through it.
        /// </summary>
        public AppRatingService(IAccountProvider accountProvider, IModelDataGateway modelDataGateway, IDialogService dialogService, IMobileAppRequest mobileAppRequest, IAnalyticService analyticService)
        {
            this.accountProvider = accountProvider;
            this.appRatingStorage = modelDataGateway.AppRating;
            this.appRatingSettingStorage = modelDataGateway.AppRatingSetting;
            this.dialogService = dialogService;
            this.mobileAppRequest = mobileAppRequest;
            this.analyticService = analyticService;
        }

        public async Task TryShowAppRatingPopup(string title, string message, string acceptButtonText, string laterButtonText, string neverButtonText)
        {
            // A null model, meaning no action has been recorded yet for this account, makes
            // ShouldShowAppRatingPopup return false.
            AppRatingModel appRatingModel = appRatingStorage.GetAppRatingModel(accountProvider.CurrentAccount.Id);

            if (await ShouldShowAppRatingPopup(appRatingModel))
            {
                // Each of the three callbacks reloads the current account's model when tapped
                // instead of using the model read above.
                dialogService.ShowAppRatingDialog(title, message, acceptButtonText, OnAppRatingAccept, laterButtonText, OnAppRatingLater, neverButtonText, OnAppRatingNever);
                analyticService.SendEvent("InAppRating", "PopupShown", "", 0);
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances: it holds the time of the last call that passed
        /// the throttle below.
        /// </summary>
        private static DateTime lastSetAction = DateTime.MinValue;

        public async void TrySetActionDoneForAppRating(TimeSpan readingTime)
        {
            if (accountProvider.CurrentAccount == null || lastSetAction + TimeSpan.FromSeconds(10) > DateTime.UtcNow)
                return;

            // Stamped before the settings are fetched, so the ten-second window starts even if no
            // settings are found. Example: a call accepted at 12:00:00 makes a call at 12:00:05
            // return at once, while one at 12:00:11 goes through.
            lastSetAction = DateTime.UtcNow;

            RatingPopinSettingsModel rulesSetting = await GetRatingPopinSettings();

            if (rulesSetting == null)
                return;

            AppRatingModel appRatingModel = appRatingStorage.GetAppRatingModel(accountProvider.CurrentAccount.Id);

            // Only a reading time longer than MinTimeBetweenShow counts as an action. The first
            // one creates the model with a count of 1, and later ones raise the count and move the
            // last date.
            if (readingTime > rulesSetting.MinTimeBetweenShow)
            {
                if (appRatingModel == null)
                {
                    appRatingModel = new AppRatingModel()
                    {
                        AccountId = accountProvider.CurrentAccount.Id,
                        FirstActionDoneDate = DateTime.UtcNow,
                        LastActionDoneDate = DateTime.UtcNow,
                        ActionDoneNumber = 1,
                    };
                }
                else
                {
                    appRatingModel.LastActionDoneDate = DateTime.UtcNow;
                    appRatingModel.ActionDoneNumber += 1;
                }

                appRatingStorage.Update(appRatingModel);
            }
        }

        private async Task<bool> ShouldShowAppRatingPopup(AppRatingModel appRatingModel)
        {
            RatingPopinSettingsModel rulesSetting = await GetRatingPopinSettings();

            if (rulesSetting == null || appRatingModel == null)
                return false;

            // Requires the rules to be enabled and at least MinNumberAction actions. A user who
            // never answered then qualifies. One who tapped Later qualifies again once more than
            // TimeLater has passed since ShouldAskLaterAgainDate; for example, with TimeLater at 3
            // days, a tap 4 days ago qualifies. Accept and Never reset that date to MinValue,
            // which turns that branch off. The last branch compares ShouldNeverAskAgainDate with
            // NeverShowAgain.
            return rulesSetting.Enable
                && appRatingModel.ActionDoneNumber >= rulesSetting.MinNumberAction
                && (
                    !appRatingModel.ShouldNotAskAgain
                    || (
                        appRatingModel.ShouldNotAskAgain
                        && appRatingModel.ShouldAskLaterAgainDate != DateTime.MinValue
                        && (DateTime.UtcNow - appRatingModel.ShouldAskLaterAgainDate) > rulesSetting.TimeLater
                    )
                    || (
                        appRatingModel.ShouldNotAskAgain
                        && appRatingModel.ShouldNeverAskAgainDate > rulesSetting.NeverShowAgain
                    )
                );
        }

        /// <summary>
        /// Remote settings win. When the request throws or yields null, the last locally stored
        /// copy is used, and null comes back only when both are missing.
        /// </summary>
        public async Task<RatingPopinSettingsModel> GetRatingPopinSettings()
        {
            RatingPopinSettingsModel rulesSetting = await GetRemoteRatingPopinSettings();

            if (rulesSetting == null)
                rulesSetting = GetLocalRatingPopinSettings();

            return rulesSetting;
        }

        private async Task<RatingPopinSettingsModel> GetRemoteRatingPopinSettings()
        {
            try
            {
                RatingPopinSettingsModel rulesSetting = await mobileAppRequest.GetRatingPopinSettings();

                if (rulesSetting != null)
                {
                    // Caches each successful remote result so the local fallback has something to
                    // return later.
                    appRatingSettingStorage.SetAppRatingSettingModel(rulesSetting);
                }

                return rulesSetting;
            }
            catch (Exception ex)
            {
                // The error is reported and swallowed, so a failed request leads to the local
                // fallback instead of throwing.
                ErrorReportingUtility.Report(ex);
            }

            return null;
        }

        private RatingPopinSettingsModel GetLocalRatingPopinSettings()
        {
            try
            {
                return appRatingSettingStorage.GetAppRatingSettingModel();
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }

            return null;
        }

        /// <summary>
        /// Accept and Never write the same state: ShouldNotAskAgain set, the later date cleared and
        /// the never date stamped now. Only the analytics action differs.
        /// </summary>
        private void OnAppRatingAccept()
        {
            AppRatingModel appRatingModel = appRatingStorage.GetAppRatingModel(accountProvider.CurrentAccount.Id);

            appRatingModel.ShouldNeverAskAgainDate = DateTime.UtcNow;
            appRatingModel.ShouldAskLaterAgainDate = DateTime.MinValue;
            appRatingModel.ShouldNotAskAgain = true;
            appRatingStorage.Update(appRatingModel);
            analyticService.SendEvent("InAppRating", "TapAccept", "", 0);
        }

        private void OnAppRatingLater()
        {
            AppRatingModel appRatingModel = appRatingStorage.GetAppRatingModel(accountProvider.CurrentAccount.Id);

            // Stamps the time that the TimeLater check in ShouldShowAppRatingPopup measures from,
            // and leaves ShouldNeverAskAgainDate unchanged.
            appRatingModel.ShouldAskLaterAgainDate = DateTime.UtcNow;
            appRatingModel.ShouldNotAskAgain = true;
            appRatingStorage.Update(appRatingModel);
            analyticService.SendEvent("InAppRating", "TapLater", "", 0);
        }

        private void OnAppRatingNever()
        {
            AppRatingModel appRatingModel = appRatingStorage.GetAppRatingModel(accountProvider.CurrentAccount.Id);

            appRatingModel.ShouldNeverAskAgainDate = DateTime.UtcNow;
            appRatingModel.ShouldAskLaterAgainDate = DateTime.MinValue;
            appRatingModel.ShouldNotAskAgain = true;
            appRatingStorage.Update(appRatingModel);
            analyticService.SendEvent("InAppRating", "TapNever", "", 0);
        }
    }
}
