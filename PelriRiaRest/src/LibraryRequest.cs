/*
 * Adds no calls; the client factory and token go to its base.
 */
using System;

namespace PelriRia.Rest
{
    internal class LibraryRequest : PelriRiaRequest, ILibraryRequest
    {
        public LibraryRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }
    }
}
