/*
 * Client for affiliate endpoints and for several other services reached through the same base
 * address. It covers affiliate lookup and upsert, affiliate users, discount links, country and
 * user-state lookups, monthly activations, authorization URLs and user info, and offer-type
 * parameters. The constructor overrides BaseUrl with the given address, and every route here
 * begins with v1/ rather than the api/v1/ used by the account requests. Each method only builds a
 * route, and sometimes a query string or body, then returns the task of an inherited GET, POST,
 * PUT or DELETE helper without awaiting it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Affiliates.Models;

namespace PelriRia.Rest.Internal.Affiliates
{
    internal class AffiliatesRequest : PelriRiaRequest, IAffiliatesRequest
    {
        public AffiliatesRequest(string baseUrl,
                                    Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {
            // Assigned after the base constructor runs, so this value replaces any BaseUrl that
            // constructor set.
            this.BaseUrl = baseUrl;
        }

        public Task<IEnumerable<Affiliate>> GetAffiliatesAsync()
        {
            var route = "v1/affiliates";
            return this.GetEnumerableAsync<Affiliate>(route);
        }

        public Task<IEnumerable<Affiliate>> GetAffiliatesByAccountAsync()
        {
            var route = "v1/affiliates/by-account";
            return this.GetEnumerableAsync<Affiliate>(route);
        }

        public Task<Dictionary<int, IEnumerable<Affiliate>>> GetAffiliatesByAccountIdsAsync(IEnumerable<int> accountsIds)
        {
            var route = "v1/affiliates/by-accounts-ids";
            // The account ids are posted as the body, and the result is a dictionary from int keys
            // to lists of affiliates.
            return this.PostWithResultAsync<Dictionary<int, IEnumerable<Affiliate>>>(route, accountsIds);
        }

        public Task<AffiliateUser> GetAffiliateUserByAffiliateAndAffiliateUserIdAsync(string affiName, string affiUserId)
        {
            // Placeholders are filled with escaped values, so a name or user id that contains "/"
            // or "?" stays one path segment.
            var route = "v1/affiliates/{name}/users/{userId}";
            route = route.Replace("{name}", Uri.EscapeDataString(affiName))
                    .Replace("{userId}", Uri.EscapeDataString(affiUserId));
            return this.GetAsync<AffiliateUser>(route);
        }

        public Task<AffiliateUser> GetAffiliateUserByAffiliateAndParamsAsync(string affiName, Dictionary<string, string> parameters)
        {
            var route = "v1/affiliates/{name}/accounts/byparams";
            route = route.Replace("{name}", Uri.EscapeDataString(affiName));
            // The parameter dictionary is the POST body, not a query string, and a single
            // affiliate user is read back.
            return this.PostWithResultAsync<AffiliateUser>(route, parameters);
        }

        public Task AddAffiliateUserAsync(string affiName, string affiUserId, int accountId, Dictionary<string, string> parameters = null)
        {
            var route = "v1/affiliates/{name}/accounts";
            route = route.Replace("{name}", Uri.EscapeDataString(affiName));
            // Parameters defaults to null and is sent as it stands inside the body, next to the
            // account and affiliate user ids; these property names are the body's field names.
            var obj = new { AccountId = accountId, AffiliateUserId = affiUserId, Parameters = parameters };
            return this.PostAsync(route, obj);
        }

        public Task<AffiliateUser> GetAffiliateUserByAffiliateAndAccountIdAsync(string affiName, int accountId)
        {
            var route = "v1/affiliates/{name}/accounts/{accountId}";
            route = route.Replace("{name}", Uri.EscapeDataString(affiName)).Replace("{accountId}", accountId.ToString());
            return this.GetAsync<AffiliateUser>(route);
        }

        public Task<AffiliateUserOutput> GetAffiliateUsersByAffiliateAsync(string affiName, int skip, int take)
        {
            var route = "v1/affiliates/{name}/users";
            route = route.Replace("{name}", Uri.EscapeDataString(affiName));
            // Paging goes in the query: skip 20 and take 10 are sent as skip=20 and take=10, and
            // the output carries a Count next to the Users page.
            var parameters = new Dictionary<string, string> { { "skip", skip.ToString() }, { "take", take.ToString() } };
            route = $"{route}?{QueryStringHelper.ToQueryString(parameters)}";
            return this.GetAsync<AffiliateUserOutput>(route);
        }

        public Task<Affiliate> GetAffiliateByDiscountIdAsync(int discountId)
        {
            // The id is interpolated directly. GetAffiliatesByDiscountIdAsync adds /all to this
            // route for the list, and RemoveAllAffiliatesFromDiscountAsync sends a DELETE to this
            // same route.
            var route = $"v1/affiliates/by/discounts/{discountId}";
            return this.GetAsync<Affiliate>(route);
        }

        public Task<IEnumerable<Affiliate>> GetAffiliatesByDiscountIdAsync(int discountId)
        {
            var route = $"v1/affiliates/by/discounts/{discountId}/all";
            return this.GetEnumerableAsync<Affiliate>(route);
        }

        public Task<IEnumerable<int>> GetAllDiscountsByAffiliateAsync(int affiliateId)
        {
            var route = "v1/affiliates/{name}/discount";
            // The int overload writes the affiliate id into the same {name} slot that the string
            // overload fills with an escaped name, so both reach the same route pattern; for id 15
            // it is v1/affiliates/15/discount.
            return this.GetEnumerableAsync<int>(route.Replace("{name}", affiliateId.ToString()));
        }

        public Task<IEnumerable<int>> GetAllDiscountsByAffiliateAsync(string affiName)
        {
            var route = "v1/affiliates/{name}/discount";
            // The name is escaped first, so "a b" becomes v1/affiliates/a%20b/discount.
            return this.GetEnumerableAsync<int>(route.Replace("{name}", Uri.EscapeDataString(affiName)));
        }

        /// <summary>
        /// The PUT goes through PutAsync, so a non-success HTTP status is recorded in Error.
        /// </summary>
        public Task AddDiscountToAffiliateAsync(string affiName, int discountId)
        {
            var route = "v1/affiliates/{name}/discount/{discountId}";
            route = route.Replace("{name}", Uri.EscapeDataString(affiName));
            route = route.Replace("{discountId}", discountId.ToString());
            return this.PutAsync(route, new { });
        }

        public Task AddDiscountToAffiliateAsync(int affiliateId, int discountId)
        {
            var route = "v1/affiliates/{name}/discount/{discountId}";
            // Id overload of the PUT above: affiliate id 15 and discount 8 give
            // v1/affiliates/15/discount/8, sent with an empty anonymous object as body.
            route = route.Replace("{name}", affiliateId.ToString());
            route = route.Replace("{discountId}", discountId.ToString());
            return this.PutAsync(route, new { });
        }

        /// <summary>
        /// As with the PUT, a failed DELETE is recorded in Error.
        /// </summary>
        public Task RemoveDiscountFromAffiliateAsync(string affiName, int discountId)
        {
            var route = "v1/affiliates/{name}/discount/{discountId}";
            route = route.Replace("{name}", Uri.EscapeDataString(affiName));
            route = route.Replace("{discountId}", discountId.ToString());

            return this.DeleteAsync(route);
        }

        public Task RemoveDiscountFromAffiliateAsync(int affiliateId, int discountId)
        {
            var route = "v1/affiliates/{name}/discount/{discountId}";
            // Id overload of the DELETE above, with the affiliate id in place of the escaped name.
            route = route.Replace("{name}", affiliateId.ToString());
            route = route.Replace("{discountId}", discountId.ToString());

            return this.DeleteAsync(route);
        }

        public Task RemoveAllAffiliatesFromDiscountAsync(int discountId)
        {
            var route = "v1/affiliates/by/discounts/{discountId}";
            route = route.Replace("{discountId}", discountId.ToString());
            return this.DeleteAsync(route);
        }

        public Task<Affiliate> UpsertAffiliatesAsync(AffiliateInput input)
        {
            var route = "v1/affiliates";
            // The whole input is the body, and the response is read as an Affiliate, whose Type
            // fields are strings rather than the input's integers.
            return this.PostWithResultAsync<Affiliate>(route, input);
        }

        public Task<DigitalVirgoCountry> GetDigitalVirgoCountryByServiceIdAsync(int serviceId)
        {
            var route = "v1/digitalvirgo/country-by-service/{id}";
            // The service id, for example 5, is written into the path as plain digits.
            route = route.Replace("{id}", serviceId.ToString());
            return this.GetAsync<DigitalVirgoCountry>(route);
        }

        public Task<DigitalVirgoUserState> GetDigitalVirgoUserStateAsync(int accountId)
        {
            var route = "v1/digitalvirgo/user-state/{id}";
            // Takes an explicit account id, while the next method's route carries no id at all.
            route = route.Replace("{id}", accountId.ToString());
            return this.GetAsync<DigitalVirgoUserState>(route);
        }

        public Task<DigitalVirgoUserState> GetDigitalVirgoCurrentUserStateAsync()
        {
            var route = "v1/digitalvirgo/user-state";
            return this.GetAsync<DigitalVirgoUserState>(route);
        }

        public Task<bool> SetMelreNixActivation(int accountId, int renewalSubscritionId, DateTime activationDate)
        {
            var route = "v1/melrenix/activation";
            // Body field names come from the parameter names, including the spelling
            // renewalSubscritionId, so renaming a parameter changes the body; the answer is read
            // as a bool.
            return this.PostWithResultAsync<bool>(route, new { accountId, renewalSubscritionId, activationDate });
        }

        public Task<IEnumerable<MelreNixActivationOutput>> GetMelreNixActivation(int year, int month)
        {
            var route = "v1/melrenix/activation/by-month/{year}/{month}";
            // Year and month are written as plain decimal numbers, so month 3 becomes 3, not 03.
            route = route.Replace("{year}", year.ToString()).Replace("{month}", month.ToString());
            return this.GetEnumerableAsync<MelreNixActivationOutput>(route);
        }

        public Task<string> GetEntAuthUrlAsync(string redirectUri)
        {
            var route = "v1/ent/auth-url";
            var parameters = new Dictionary<string, string> { { "redirectUri", redirectUri } };
            // The redirect URI goes in the query, and the response is read as a string.
            route = $"{route}?{QueryStringHelper.ToQueryString(parameters)}";
            return this.GetAsync<string>(route);
        }

        public Task<EntUserInfo> GetEntUserInfoAsync(string oAuthCode, string redirectUri)
        {
            var route = "v1/ent/user-info";
            var parameters = new Dictionary<string, string> { { "oAuthCode", oAuthCode }, { "redirectUri", redirectUri } };
            // Both the OAuth code and the redirect URI travel as query parameters on a GET.
            route = $"{route}?{QueryStringHelper.ToQueryString(parameters)}";
            return this.GetAsync<EntUserInfo>(route);
        }

        public Task<OfferTypeParams> GetOfferTypeParamsAsync(string affiliateName, int offerTypeId)
        {
            var route = "v1/affiliates/{name}/offer-type/{offerTypeId}";
            // Only the name is escaped; the offer type id is written as a plain number.
            route = route.Replace("{name}", Uri.EscapeDataString(affiliateName));
            route = route.Replace("{offerTypeId}", offerTypeId.ToString());
            return this.GetAsync<OfferTypeParams>(route);
        }
    }
}
