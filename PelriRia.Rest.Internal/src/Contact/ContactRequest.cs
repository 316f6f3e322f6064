/*
 * Posts a ContactModel to a contact endpoint and returns the boolean read from the response body.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Contact.Models;

namespace PelriRia.Rest.Internal.Contact
{
  internal class ContactRequest : PelriRiaRequest, IContactRequest
  {
    public ContactRequest(Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
    {
    }

    public async Task<bool> SendSupportMessageAsync(ContactModel contactModel)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "api/v1/contact";
        var content = GetContent(contactModel);
        var response = await client.PostAsync(GetUri(reqUri), content).ConfigureAwait(false);
        // Only status 200 counts as success. Any other status, including other 2xx codes, goes to
        // AddErrorsAsync and returns false, so false can mean either a failed request or a false
        // body.
        if (response.StatusCode != HttpStatusCode.OK)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return false;
        }

        return await GetObjectAsync<bool>(response.Content).ConfigureAwait(false);
      }
    }

  }
}
