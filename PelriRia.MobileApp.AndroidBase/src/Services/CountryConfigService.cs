/*
 * Keeps the country configuration in memory. It is loaded from the local repository and refreshed
 * from the server when it is missing or more than a day old. The CountryConfig getter calls
 * Initialize lazily, Initialize decides whether Synchronize is needed, and Synchronize maps the
 * server response into a CountryConfigModel and saves it back to the repository. Network and
 * server calls are waited on by blocking on Result, so all of this runs synchronously on the
 * caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.Rest.MobileApp;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class CountryConfigService : ICountryConfigService
    {
        private IMobileAppRequest mobileAppRequest;
        private INetworkStatusService networkStatusService;
        private ICountryConfigRepository countryConfigRepository;
        private CountryConfigModel countryConfig;

        public CountryConfigModel CountryConfig
        {
            get
            {
                // If nothing could be loaded or fetched, the value stays null and each later read
                // tries Initialize again.
                if (countryConfig == null)
                {
                    Initialize();
                }
                return countryConfig;
            }
        }

        public CountryConfigService(IModelDataGateway modelDataGateway, INetworkStatusService networkStatusService, IMobileAppRequest mobileAppRequest)
        {
            this.mobileAppRequest = mobileAppRequest;
            this.networkStatusService = networkStatusService;
            this.countryConfigRepository = modelDataGateway.CountryConfigRepository;
        }

        public void Initialize()
        {
            countryConfig = countryConfigRepository.GetCountryConfig();
            // Refreshes when nothing is stored or the stored copy is over a day old: an UpdateDate
            // of 09:00 yesterday plus one day is 09:00 today, which is before 10:00 now, so a sync
            // runs.
            if (countryConfig == null || countryConfig.UpdateDate.AddDays(1) < DateTime.Now)
            {
                Synchronize();
            }
        }

        public Task Synchronize()
        {
            // Blocks until the network check finishes; when offline, the in-memory value is left
            // as loaded.
            var isNetworkAvailable = networkStatusService.IsNetworkAvailable().Result;
            if (isNetworkAvailable)
            {
                var service = mobileAppRequest.GetCountryConfigAsync().Result;
                // A response is used only when the request recorded no error messages and returned
                // an object; otherwise the current value is kept.
                if (!mobileAppRequest.Error.Messages.Any() && service != null)
                {
                    // RegisterPopup stays null when the server sends none; otherwise each of its
                    // buttons is copied into a new button model.
                    countryConfig = new CountryConfigModel
                    {
                        InAppPurchaseAllowed = service.InAppPurchaseAllowed,
                        DefaultCobranding = service.DefaultCobranding,
                        FacebookAllowed = service.FacebookAllowed,
                        RegisterAllowed = service.RegisterAllowed,
                        RegisterPopup = service.RegisterPopup == null ? null : new CountryConfigPopupModel
                        {
                            BottomText = service.RegisterPopup.BottomText,
                            Title = service.RegisterPopup.Title,
                            TopText = service.RegisterPopup.TopText,
                            Buttons = new List<CountryConfigRegisterPopupButtonModel>(service.RegisterPopup.Buttons.Select(s => new CountryConfigRegisterPopupButtonModel { SmsCode = s.SmsCode, SmsPhoneNumber = s.SmsPhoneNumber, Text = s.Text }))
                        }
                    };
                    // countryConfig was just assigned, so the getter returns it without running
                    // Initialize again.
                    countryConfigRepository.SetCountryConfig(CountryConfig);
                }

            }
            // The work above has already finished, so an already completed task is returned.
            return Task.CompletedTask;
        }
    }
}
