/*
 * Account utilities. The one call asks for a password reset by user name or e-mail, sent as a PUT
 * with the identifier in the query and an empty object as the body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelriRia.Rest
{
    internal class AccountUtilRequest : PelriRiaRequest, IAccountUtilRequest
    {
        public AccountUtilRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }

        public Task<bool> ForgotPasswordAsync(string userNameOrEmail)
        {
            var parameters = new Dictionary<string, string> { { "userNameOrEmail", userNameOrEmail } };
            return PutWithResultAsync<bool>($"api/v1/accounts/forgot-passwords?{parameters.ToQueryString()}", new { });
        }
    }
}
