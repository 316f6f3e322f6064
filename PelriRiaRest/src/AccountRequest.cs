/*
 * Adds no calls; it passes the factory and token to its base.
 */
using System;

namespace PelriRia.Rest
{
    internal class AccountRequest : PelriRiaRequest, IAccountRequest
    {
        public AccountRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }
    }
}
