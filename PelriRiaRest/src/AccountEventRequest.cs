/*
 * Adds no calls; it only hands the client factory and token to its base.
 */
using System;

namespace PelriRia.Rest
{
    internal class AccountEventRequest : PelriRiaRequest, IAccountEventRequest
    {
        public AccountEventRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }
    }
}
