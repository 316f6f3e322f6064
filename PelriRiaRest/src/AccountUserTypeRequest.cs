/*
 * No calls of its own; the client factory and token go to the base class.
 */
using System;

namespace PelriRia.Rest
{
    internal class AccountUserTypeRequest : PelriRiaRequest, IAccountUserTypeRequest
    {
        public AccountUserTypeRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }
    }
}
