/*
 * No calls of its own; the client factory and token go to the base.
 */
using System;

namespace PelriRia.Rest
{
    internal class AccountPublisherRequest : PelriRiaRequest, IAccountPublisherRequest
    {
        public AccountPublisherRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }
    }
}
