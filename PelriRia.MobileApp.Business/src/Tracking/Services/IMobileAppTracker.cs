using System;
using System.Collections.Generic;

namespace PelriRia.MobileApp.Business.Tracking.Services
{
    /// <summary>
    /// Attribution tracker. The Set methods store values about the user or the event, and
    /// MeasureSession and MeasureAction report. MeasureAction identifies the event either by a
    /// string name or by an integer id, and each form has overloads with and without a reference
    /// id. The revenue overloads take the amount as a float together with an ISO 4217 currency code
    /// on each call, separately from SetCurrencyCode. The no-revenue overloads pass no amount at
    /// all. SetGender uses 1 for male and 0 for female.
    /// </summary>
    public interface IMobileAppTracker
    {
        /// <summary>  
        /// The currency of the revenue associated with this event. This uses standard currency codes specified by ISO 4217 (http://en.wikipedia.org/wiki/ISO_4217).  
        /// </summary>  
        void SetCurrencyCode(string currencyCode);

        /// <summary>  
        /// Denotes whether or not the current user is a new user. An example case for setting this would be a movie app that differentiates event reporting based on new user (preview trailer) or existing user (view trailer).  
        /// </summary>  
        void SetExistingUser(bool existing);

        /// <summary>  
        /// Specifies that a payment relating to the event was made from an existing user. For example this can be set to try whenever a user makes an in-app purchase. Apps that monetize through advertising can track non-paying and paying users.  
        /// </summary>  
        void SetPayingUser(bool paying);

        /// <summary>  
        /// Sets an attribute for the event. This is useful for providing additional dimensions and context around the event.  
        /// </summary>  
        void SetEventAttribute1(string attr1);

        /// <summary>  
        /// Sets an attribute for the event. This is useful for providing additional dimensions and context around the event.  
        /// </summary>  
        void SetEventAttribute2(string attr2);

        /// <summary>  
        /// Sets an attribute for the event. This is useful for providing additional dimensions and context around the event.  
        /// </summary>  
        void SetEventAttribute3(string attr3);

        /// <summary>  
        /// Sets an attribute for the event. This is useful for providing additional dimensions and context around the event.  
        /// </summary>  
        void SetEventAttribute4(string attr4);

        /// <summary>  
        /// Sets an attribute for the event. This is useful for providing additional dimensions and context around the event.  
        /// </summary>  
        void SetEventAttribute5(string attr5);

        /// <summary>  
        /// Associates a product ID or content ID relating to the event. An example might be an ID referring to the item purchased in a purchase event.  
        /// </summary>  
        void SetEventContentId(string contentId);

        /// <summary>  
        /// Associates a type for the content. Example content type might be ‘product’ or ‘music’.  
        /// </summary>  
        void SetEventContentType(string contentType);

        /// <summary>  
        /// Sets date relating to the event. An example would be setting the event date for a concert ticketing application. If left blank, the current date is assumed.  
        /// </summary>  
        void SetEventDate1(DateTime date);

        /// <summary>  
        /// Sets date relating to the event. An example would be setting the event date for a concert ticketing application. If left blank, the current date is assumed.  
        /// </summary>  
        void SetEventDate2(DateTime date);

        /// <summary>  
        /// Sets the level attribute for the event. This could be associated with advancing to a new game level or character level.  
        /// </summary>  
        void SetEventLevel(int level);

        /// <summary>  
        /// Sets a quantity attribute for the event. For instance if the event involves purchasing items, this attribute can set the quantity of items purchased.  
        /// </summary>  
        void SetEventQuantity(int quantity);

        /// <summary>  
        /// Sets a rating associated with the event (e.g. rating for the purchase or the in-app content).  
        /// </summary>  
        void SetEventRating(float rating);

        /// <summary>  
        /// Sets a search string for this event. For instance, if the event is a search event, this is where the entered search string would be specified.  
        /// </summary>  
        void SetEventSearchString(string searchString);

        /// <summary>  
        /// Sets the site identifier  
        /// </summary>  
        void SetSiteId(string siteId);

        /// <summary>  
        /// Set the TRUSTeID (if used).  
        /// </summary>  
        void SetTRUSTeId(string tpid);

        /// <summary>  
        /// This is an internal user Id that can be set by the app developer if they have an enumeration for each of their users internally in their analytics. For some apps, there are hashed emails and user names, but for others, there is an internal ID for each of their users, such as an incremented integer, that is used to log the user in to their service.  
        /// </summary>  
        void SetUserId(string userId);

        /// <summary>  
        /// Clear-text email address of the user. Used for highly targeted campaigns and enhanced attribution.  
        /// </summary>  
        void SetUserEmail(string userEmail);

        /// <summary>  
        /// Clear-text name (first name, last name, or full name) of the user. Used for highly targeted campaigns and enhanced attribution.  
        /// </summary>  
        void SetUserName(string userName);

        /// <summary>  
        /// Set the ID of the user (on Facebook) to improve the matching of Facebook's install data with MAT's data, thereby improving re-targeting and conversion measurement.  
        /// </summary>  
        void SetFacebookUserId(string facebookUserId);

        /// <summary>  
        /// Enable Facebook event logging. Set "limit" to true to indicate if user opted out of behavioral advertising. (Attribute will be included in event log.)  
        /// </summary>  
        void SetFacebookEventLogging(bool enable, bool limit);

        /// <summary>  
        /// Set the ID of the user (on Twitter) to improve the matching of Twitter's install data with MAT's data, thereby improving re-targeting and conversion measurement.  
        /// </summary>  
        void SetTwitterUserId(string twitterUserId);

        /// <summary>  
        /// Set the ID of the user (on Google) to improve the matching of Google's install data with MAT's data, thereby improving re-targeting and conversion measurement.  
        /// </summary>  
        void SetGoogleUserId(string googleUserId);

        /// <summary>  
        /// Sets the age of the current user.  
        /// </summary>  
        void SetAge(int age);

        /// <summary>  
        /// Sets gender of current user. (local const value 1 = Male, 0 = Female)  
        /// </summary>  
        void SetGender(int gender);

        /// <summary>  
        /// Lets MAT record the geographical location of the current user. If fields in addition to just latitude and longitude are desired, please use a MATLocation object.  
        /// </summary>  
        void SetLocation(double latitude, double longitude);

        /// <summary>  
        /// Lets MAT record the geographical location of the current user. If fields in addition to just latitude and longitude are desired, please use a MATLocation object.  
        /// </summary>  
        void SetLocationWithAltitude(double latitude, double longitude, double altitude);

        /// <summary>  
        /// Disable Apple Advertising ID and IDFA tracking for this event in cases there is a desire to revoke permissions to use this for tracking purposes  
        /// </summary>  
        void SetAppAdTracking(bool enable);

        /// <summary>  
        /// Initiate a session for Tracking.  
        /// </summary>  
        void MeasureSession();

        /// <summary>  
        /// Register an event that does not result in a revenue.  
        /// </summary>  
        void MeasureAction(String eventName);

        /// <summary>  
        /// Register an event that does not result in a revenue.  
        /// </summary>  
        void MeasureAction(String eventName, Dictionary<String, String> meta);

        /// <summary>  
        /// Register an event that does not result in a revenue, or has a refId.  
        /// </summary>  
        void MeasureAction(String eventName, String refId);

        /// <summary>  
        /// Register an event.  
        /// </summary>  
        /// <param name="eventName">The event name for this event.</param>  
        /// <param name="revenueAmount">The actual revenue amount associated with this event, if applicable.</param>  
        /// <param name="currencyCode">The ISO 4217 currency code of the revenue, if applicable.</param>
        void MeasureAction(String eventName, float revenueAmount, String currencyCode);

        /// <summary>  
        /// Register an event.  
        /// </summary>  
        /// <param name="eventName">The event name for this event.</param>  
        /// <param name="refId">The reference ID.</param>  
        /// <param name="revenueAmount">The actual revenue amount associated with this event, if applicable.</param>  
        /// <param name="currencyCode">The ISO 4217 currency code of the revenue, if applicable.</param>
        void MeasureAction(String eventName, String refId, float revenueAmount, String currencyCode);

        /// <summary>  
        /// Measure an event by name. Some of the MAT predefined events names are available in MATEvent object.  
        /// </summary>  
        void MeasureAction(int eventId);

        /// <summary>  
        /// Measure an event by name and reference ID. Some of the MAT predefined events names are available in MATEvent object.  
        /// </summary>  
        void MeasureAction(int eventId, string refId);

        /// <summary>  
        /// Register an event.  
        /// </summary>  
        /// <param name="eventId">The event Id for this event.</param>  
        /// <param name="revenueAmount">The actual revenue amount associated with this event, if applicable.</param>  
        /// <param name="currencyCode">The ISO 4217 currency code of the revenue, if applicable.</param>
        void MeasureAction(int eventId, float revenueAmount, String currencyCode);

        /// <summary>  
        /// Register an event.  
        /// </summary>  
        /// <param name="eventId">The event Id for this event.</param>  
        /// <param name="refId">The reference ID.</param>  
        /// <param name="revenueAmount">The actual revenue amount associated with this event, if applicable.</param>  
        /// <param name="currencyCode">The ISO 4217 currency code of the revenue, if applicable.</param>
        void MeasureAction(int eventId, string refId, float revenueAmount, String currencyCode);
    }
}
