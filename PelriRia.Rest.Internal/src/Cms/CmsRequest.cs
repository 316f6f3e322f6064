/*
 * Wraps GET endpoints of a content service. Each method builds a relative path, sends it through a
 * client from CreateClient and GetUri, and turns the body into a model with GetObjectAsync. The
 * constructor stores the base URL in BaseUrl before any request is sent. On a non-success status a
 * method passes the response to AddErrorsAsync and returns a fallback instead of throwing: an
 * empty sequence for display zones, display infos and shelves, and null for everything else, FAQ
 * included. RenderAsync is the one synchronous entry point, and it blocks on GetShelves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using PelriRia.Rest.Internal.Cms.Models.v1;

namespace PelriRia.Rest.Internal.Cms
{
  internal class CmsRequest : PelriRiaRequest, ICmsRequest
  {
    /// <summary>
    /// Unlike the other request classes shown, this one takes a base URL argument; baseUrl is
    /// stored after the base constructor has run with the factory and token.
    /// </summary>
    public CmsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
    {
      BaseUrl = baseUrl;
    }

    /// <summary>
    /// What the named zone shows: its shelves, waited for here.
    /// </summary>
    public IEnumerable<object> RenderAsync(string name) => GetShelves(name).GetAwaiter().GetResult();

    public async Task<IEnumerable<DisplayZoneOutputModel>> GetDisplayZonesByTypeAsync(string type)
    {
      string reqUri;
      // The using block disposes the DisposableClient when the method returns, on the error path
      // as well as on success.
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        reqUri = "v1/display-zones/type/{type}";
        // The type is escaped as a path segment, so "a b" becomes "a%20b"; a null type makes
        // Uri.EscapeDataString throw ArgumentNullException before any request is sent.
        reqUri = reqUri.Replace("{type}", Uri.EscapeDataString(type));
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          // An empty sequence rather than null lets callers enumerate the result without a null
          // check.
          return Enumerable.Empty<DisplayZoneOutputModel>();
        }

        return await GetObjectAsync<IEnumerable<DisplayZoneOutputModel>>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<IEnumerable<DisplayInfoOutputModel>> GetDisplayInfosForZoneAsync(string name, int LanguageId)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "v1/display-zones/{name}/display-infos/{LanguageId}";
        reqUri = reqUri.Replace("{name}", Uri.EscapeDataString(name));
        // The language id is written with ToString(), so name "home" and LanguageId 3 give
        // v1/display-zones/home/display-infos/3.
        reqUri = reqUri.Replace("{LanguageId}", LanguageId.ToString());
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return Enumerable.Empty<DisplayInfoOutputModel>();
        }

        return await GetObjectAsync<IEnumerable<DisplayInfoOutputModel>>(response.Content).ConfigureAwait(false);
      }
    }

    /// <summary>
    /// take becomes the last path segment, so name "home" with the default gives
    /// v1/display-zones/home/shelves/20. Every await here uses ConfigureAwait(false), so
    /// RenderAsync can block on this method without its continuations needing the caller's
    /// synchronization context.
    /// </summary>
    public async Task<IEnumerable<ShelfPushContentModel>> GetShelves(string name, int take = 20)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "v1/display-zones/{name}/shelves/{take}";
        reqUri = reqUri.Replace("{name}", Uri.EscapeDataString(name));
        reqUri = reqUri.Replace("{take}", take.ToString());
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return Enumerable.Empty<ShelfPushContentModel>();
        }

        return await GetObjectAsync<IEnumerable<ShelfPushContentModel>>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<SeoLandingPageOutputModel> GetSeoLandingPageByNameAsync(string name)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "v1/seo-landing-pages/{name}";
        reqUri = reqUri.Replace("{name}", Uri.EscapeDataString(name));
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        return await GetObjectAsync<SeoLandingPageOutputModel>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<CatalogSeoLandingDisplayOutputModel> GetSeoLandingPageCatalogDisplayByNameAsync(string name)
    {
      using (var dclient = CreateClient())
      {
        // The slash is swapped for a pipe before escaping, and name itself is reassigned. For
        // example, "books/sf" becomes "books|sf" and then "books%7Csf" in the path, rather than
        // "books%2Fsf". A null name throws NullReferenceException here.
        name = name.Replace("/", "|");
        var client = dclient.Client;
        var reqUri = "v1/seo-landing-pages/{name}/catalog-displays";
        reqUri = reqUri.Replace("{name}", Uri.EscapeDataString(name));
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        return await GetObjectAsync<CatalogSeoLandingDisplayOutputModel>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<IEnumerable<FaqOutputModel>> GetFaqAsync()
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "v1/faq";
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          // A failure here yields null, not the empty sequence the display-zone methods return, so
          // callers must check for null.
          return null;
        }

        return await GetObjectAsync<IEnumerable<FaqOutputModel>>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<LocalizedStaticPageOutputModel> GetLocalizedStaticPageAsync(string name)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        // This overload sends no languageId; name "about" gives v1/staticcontent/?name=about.
        var reqUri =  string.Format("v1/staticcontent/?name={0}", name);
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        return await GetObjectAsync<LocalizedStaticPageOutputModel>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<LocalizedStaticPageOutputModel> GetLocalizedStaticPageAsync(string name, int languageId)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        // Both values go into the query string, so name "about" with languageId 2 gives
        // v1/staticcontent/?name=about&languageId=2.
        var reqUri = string.Format("v1/staticcontent/?name={0}&languageId={1}", name, languageId);
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        return await GetObjectAsync<LocalizedStaticPageOutputModel>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<WelcomePageOutputModel> GetWelcomePageByPartnerNameAsync(string partnerName)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "v1/welcome-pages/{name}";
        reqUri = reqUri.Replace("{name}", Uri.EscapeDataString(partnerName));
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        return await GetObjectAsync<WelcomePageOutputModel>(response.Content).ConfigureAwait(false);
      }
    }

    public async Task<EditoItemOutputModel> GetEditoItemByIdAsync(Guid id, int languageId)
    {
      using (var dclient = CreateClient())
      {
        var client = dclient.Client;
        var reqUri = "v1/edito/item/{id}/{languageId}";
        // Guid.ToString() gives the hyphenated 36-character form, so the path reads
        // v1/edito/item/<guid>/<languageId>. Neither value holds characters that need escaping.
        reqUri = reqUri.Replace("{id}", id.ToString())
          .Replace("{languageId}", languageId.ToString());
        var response = await client.GetAsync(GetUri(reqUri)).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
          await AddErrorsAsync(response).ConfigureAwait(false);
          return null;
        }

        return await GetObjectAsync<EditoItemOutputModel>(response.Content).ConfigureAwait(false);
      }
    }
  }
}
