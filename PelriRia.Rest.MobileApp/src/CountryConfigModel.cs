/*
 * Describes per-country app settings read by GetCountryConfigAsync: a default cobranding, flags
 * for Facebook, registration and in-app purchase, and an optional registration popup. The popup
 * nests a title, top and bottom text lines and buttons, each button with its text and an SMS
 * number and code.
 */
using System.Collections.Generic;
namespace PelriRia.Rest.MobileApp.Models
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
        public string CountryCode { get; set; }
    }
}
