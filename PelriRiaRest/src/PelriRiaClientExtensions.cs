/*
 * Extension methods that build each typed request from a client. Every factory passes the same
 * three things: the client's ClientFactory, so each call of the request borrows a client from it;
 * the token the client returns at that moment; and the client's BaseUrl. The request stores its
 * own copy of the token string and the URL, so a token or BaseUrl set on the client later reaches
 * only requests created after the change. A request can be kept and called again, and it reports
 * failures through its Error property.
 */
namespace PelriRia.Rest
{
    /// <summary>
    /// Factories of the core requests: each gets the client's BaseUrl and its current token.
    /// </summary>
    public static class PelriRiaClientExtensions
    {
        public static IProductRequest CreateProductRequest(this IPelriRiaClient client)
        {
            // The cast requires the client to be a PelriRiaClient, and any other IPelriRiaClient
            // throws InvalidCastException here. Every factory below casts the same way.
            return new ProductRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IProductCommentRequest CreateProductCommentRequest(this IPelriRiaClient client)
        {
            return new ProductCommentRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IAccountUtilRequest CreateAccountUtilRequest(this IPelriRiaClient client)
        {
            return new AccountUtilRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static ILibraryRequest CreateLibraryRequest(this IPelriRiaClient client)
        {
            return new LibraryRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IAccountEventRequest CreateAccountEventRequest(this IPelriRiaClient client)
        {
            return new AccountEventRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IAccountPublisherRequest CreateAccountPublisherRequest(this IPelriRiaClient client)
        {
            return new AccountPublisherRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IAccountRequest CreateAccountRequest(this IPelriRiaClient client)
        {
            return new AccountRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IAccountUserTypeRequest CreateAccountUserTypeRequest(this IPelriRiaClient client)
        {
            return new AccountUserTypeRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IEmbedRequest CreateEmbedRequest(this IPelriRiaClient client)
        {
            return new EmbedRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IProductSearchRequest CreateProductSearchRequest(this IPelriRiaClient client)
        {
            // The search and suggest requests declare no calls of their own, so what they carry is
            // the token, headers and base URL.
            return new ProductSearchRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IProductSuggestRequest CreateProductSuggestRequest(this IPelriRiaClient client)
        {
            return new ProductSuggestRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }
    }
}
