/*
 * Plain data shapes for per-country configuration: feature switches, a default cobranding name, an
 * update date and a country code, and a registration popup made of a title, top and bottom text
 * lines, and buttons that each carry text plus an SMS number and code.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.MobileApp.Business.Services
{
    public class CountryConfigRegisterPopupButtonModel
    {
        public string Text { get; set; }
        public string SmsPhoneNumber { get; set; }
        public string SmsCode { get; set; }
    }

    public class CountryConfigPopupModel
    {
        public string Title { get; set; }
        public IEnumerable<string> TopText { get; set; }
        public IEnumerable<string> BottomText { get; set; }
        public IEnumerable<CountryConfigRegisterPopupButtonModel> Buttons { get; set; }
    }

    public class CountryConfigModel
    {
        public string DefaultCobranding { get; set; }
        public bool FacebookAllowed { get; set; }
        public bool RegisterAllowed { get; set; }
        public bool InAppPurchaseAllowed { get; set; }
        public CountryConfigPopupModel RegisterPopup { get; set; }

        public DateTime UpdateDate { get; set; }
        public string CountryCode { get; set; }
    }
}
