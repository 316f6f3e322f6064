/*
 * Covers Facebook-based account access: fetching the Facebook profile for an access token,
 * authorizing with that token, and creating or updating the linked account. On the last two calls,
 * validityInHours is optional and is null when omitted.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;
using PelriRia.Rest.Models.Accounts;

namespace PelriRia.Rest.Internal.Accounts {
    public interface IAccountFacebookRequest : IPelriRiaRequest {

             Task<FacebookUser> GetFacebookUserAsync( string accessToken );

             Task<bool> AuthorizeAsync( string accessToken, int? validityInHours = null );

             Task<FacebookAccountGetModel> UpdateOrCreateAccountAsync(
               string accessToken,
               string countryCode,
               string domainLanguageIsoCode,
               Guid trackingId,
               int? validityInHours = null );
    }
}
