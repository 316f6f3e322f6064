/*
 * A tracking implementation backed by App Center Analytics. Only the MeasureAction overloads that
 * take an event name send anything, each through Analytics.TrackEvent. Every setter,
 * MeasureSession and the overloads keyed by event id have empty bodies, so calling them records
 * nothing.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using PelriRia.MobileApp.Business.Tracking;
using PelriRia.MobileApp.Business.Tracking.Services;
using Microsoft.AppCenter.Analytics;

namespace PelriRia.MobileApp.AndroidBase.Tracking
{
    public class AndroidMobileAppTracker : IMobileAppTracker
    {
        private ITrackingConfig config;
        private Context context;

        public AndroidMobileAppTracker(ITrackingConfig config, Context context)
        {
            this.config = config;
            this.context = context;
        }

        /// <summary>
        /// The setters have no effect here; no user or event attributes are attached to tracked
        /// events.
        /// </summary>
        public void SetCurrencyCode(string currencyCode)
        {
        }

        public void SetExistingUser(bool existing)
        {
        }

        public void SetPayingUser(bool paying)
        {
        }

        public void SetEventAttribute1(string attr1)
        {
        }

        public void SetEventAttribute2(string attr2)
        {
        }

        public void SetEventAttribute3(string attr3)
        {
        }

        public void SetEventAttribute4(string attr4)
        {
        }

        public void SetEventAttribute5(string attr5)
        {
        }

        public void SetEventContentId(string contentId)
        {

        }

        public void SetEventContentType(string contentType)
        {
        }

        public void SetEventDate1(DateTime date)
        {
        }

        public void SetEventDate2(DateTime date)
        {
        }

        public void SetEventLevel(int level)
        {
        }

        public void SetEventQuantity(int quantity)
        {
        }

        public void SetEventRating(float rating)
        {
        }

        public void SetEventSearchString(string searchString)
        {
        }

        public void SetSiteId(string siteId)
        {

        }

        public void SetTRUSTeId(string tpid)
        {
        }

        public void SetUserId(string userId)
        {
        }

        public void SetUserEmail(string userEmail)
        {
        }

        public void SetUserName(string userName)
        {
        }

        public void SetFacebookUserId(string facebookUserId)
        {
        }

        public void SetFacebookEventLogging(bool enable, bool limit)
        {
        }

        public void SetTwitterUserId(string twitterUserId)
        {
        }

        public void SetGoogleUserId(string googleUserId)
        {
        }

        public void SetAge(int age)
        {
        }

        public void SetGender(int gender)
        {
        }

        public void SetLocation(double latitude, double longitude)
        {
        }

        public void SetLocationWithAltitude(double latitude, double longitude, double altitude)
        {
        }

        public void SetAppAdTracking(bool enable)
        {
        }

        public void MeasureSession()
        {
        }

        /// <summary>
        /// Sends the event name with no properties.
        /// </summary>
        public void MeasureAction(string eventName)
        {
            Analytics.TrackEvent(eventName);
        }

        /// <summary>
        /// The meta dictionary is sent as the event's properties.
        /// </summary>
        public void MeasureAction(string eventName, Dictionary<string, string> meta)
        {
            Analytics.TrackEvent(eventName, meta);
        }

        /// <summary>
        /// Only the event name is sent; refId is not included.
        /// </summary>
        public void MeasureAction(string eventName, string refId)
        {
            Analytics.TrackEvent(eventName);
        }

        /// <summary>
        /// Only the event name is sent; the revenue and currency are not included.
        /// </summary>
        public void MeasureAction(string eventName, float revenueAmount, string currencyCode)
        {
            Analytics.TrackEvent(eventName);
        }

        /// <summary>
        /// The values are sent as string properties. revenueAmount uses ToString with the current
        /// culture, so 1.5 may become "1,5". Null values are allowed in the dictionary, and the
        /// keys are fixed, so Add cannot meet a duplicate.
        /// </summary>
        public void MeasureAction(string eventName, string refId, float revenueAmount, string currencyCode)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("refId", refId);
            dic.Add("revenueAmount", revenueAmount.ToString());
            dic.Add("currencyCode", currencyCode);

            Analytics.TrackEvent(eventName, dic);
        }

        #region Measure with eventId

        /// <summary>
        /// Like the other overloads keyed by event id, this records nothing.
        /// </summary>
        public void MeasureAction(int eventId)
        {
        }

        public void MeasureAction(int eventId, string refId)
        {
        }

        public void MeasureAction(int eventId, float revenueAmount, string currencyCode)
        {
        }

        public void MeasureAction(int eventId, string refId, float revenueAmount, string currencyCode)
        {
        }

        #endregion
    }
}
