/*
 * Contract for affiliate data: upserting and listing affiliates, linking affiliate users to
 * accounts, tying discounts to affiliates, and reading partner-specific state. Discount links come
 * in pairs of overloads, one keyed by affiliate name and one by affiliate id, so callers holding
 * either key can add, remove or list them. Other members read country and user state by service or
 * account id, record and list MelreNix activations by year and month, and cover an ENT OAuth
 * sign-in.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models;
using PelriRia.Rest.Internal.Accounts.Models.v1;
using PelriRia.Rest.Internal.Affiliates.Models;
using System.Collections;

namespace PelriRia.Rest.Internal.Affiliates
{
    public interface IAffiliatesRequest : IPelriRiaRequest
    {
        Task<Affiliate> UpsertAffiliatesAsync(AffiliateInput input);

        Task<IEnumerable<Affiliate>> GetAffiliatesAsync();        

        /// <summary>
        /// Takes no account id, unlike the next call, which maps each requested account id to its
        /// affiliates.
        /// </summary>
        Task<IEnumerable<Affiliate>> GetAffiliatesByAccountAsync();

        Task<Dictionary<int, IEnumerable<Affiliate>>> GetAffiliatesByAccountIdsAsync(IEnumerable<int> accountsIds);

        Task<AffiliateUser> GetAffiliateUserByAffiliateAndAffiliateUserIdAsync(string affiName, string affiUserId);

        /// <summary>
        /// parameters is optional and defaults to null.
        /// </summary>
        Task AddAffiliateUserAsync(string affiName, string affiUserId, int accountId, Dictionary<string, string> parameters = null);

        Task<AffiliateUser> GetAffiliateUserByAffiliateAndAccountIdAsync(string affiName, int accountId);

        /// <summary>
        /// Paged with skip and take; for example, skip 20 and take 10 ask for the third page of
        /// ten.
        /// </summary>
        Task<AffiliateUserOutput> GetAffiliateUsersByAffiliateAsync(string affiName, int skip, int take);

        Task<AffiliateUser> GetAffiliateUserByAffiliateAndParamsAsync(string affiName, Dictionary<string, string> parameters);        

        Task<Affiliate> GetAffiliateByDiscountIdAsync(int discountId);

        Task<IEnumerable<Affiliate>> GetAffiliatesByDiscountIdAsync(int discountId);        

        Task<IEnumerable<int>> GetAllDiscountsByAffiliateAsync(int affiliateId);

        Task<IEnumerable<int>> GetAllDiscountsByAffiliateAsync(string affiName);

        Task AddDiscountToAffiliateAsync(string affiName, int discountId);

        Task AddDiscountToAffiliateAsync(int affiliateId, int discountId);

        Task RemoveDiscountFromAffiliateAsync(string affiName, int discountId);

        Task RemoveDiscountFromAffiliateAsync(int affiliateId, int discountId);

        Task RemoveAllAffiliatesFromDiscountAsync(int discountId);

        Task<DigitalVirgoCountry> GetDigitalVirgoCountryByServiceIdAsync(int serviceId);

        Task<DigitalVirgoUserState> GetDigitalVirgoUserStateAsync(int accountId);

        Task<DigitalVirgoUserState> GetDigitalVirgoCurrentUserStateAsync();

        Task<bool> SetMelreNixActivation(int accountId, int renewalSubscritionId, DateTime activationDate);

        Task<IEnumerable<MelreNixActivationOutput>> GetMelreNixActivation(int year, int month);

        Task<string> GetEntAuthUrlAsync(string redirectUri);

        /// <summary>
        /// Under OAuth, the redirect URI sent with the code must match the one used when
        /// GetEntAuthUrlAsync built the authorization URL.
        /// </summary>
        Task<EntUserInfo> GetEntUserInfoAsync(string oAuthCode, string redirectUri);

        Task<OfferTypeParams> GetOfferTypeParamsAsync(string affiliateName, int offerTypeId);
    }
}
