/*
 * Fetches streaming data for a product's documents from a service at a caller-supplied base URL.
 * Each method fills the placeholders in a relative path with the given ids and sends a GET through
 * a client from the factory. The info calls check for 200 OK and, on failure, pass the response to
 * AddErrorsAsync. Audio and video info then return null, while reader info returns an empty
 * default model and inter-pages an empty list. The CSS, font and page calls return the raw
 * HttpResponseMessage without checking it, and append ?version=N only when a version is given.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

using PelriRia.Rest.Internal.Streaming.Model;
using PelriRia.Rest.Internal.Streaming;

namespace PelriRia.Rest.Internal.Streaming
{
	public class StreamingRequest : PelriRiaRequest, IStreamingRequest
	{
		public StreamingRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
		{
			this.BaseUrl = baseUrl;
		}
		#region IStreamingRequest Members		

		/// <summary>
		/// The v1 and v2 audio info calls differ only in the path template they pass to the shared
		/// loader.
		/// </summary>
		public async Task<AudioInfoOutputModel> GetAudioInfoAsync(int productId)
		{
			return await LoadAudioInfoAsync(productId, "v1/products/{productId}/info").ConfigureAwait(false);
		}

		public async Task<AudioInfoOutputModel> GetAudioInfoV2Async(int productId)
		{
			return await LoadAudioInfoAsync(productId, "v2/products/{productId}/info").ConfigureAwait(false);
		}

		/// <summary>
		/// The {productId} placeholder is filled here, so every template passed in must contain it.
		/// Any status other than 200 OK gives null after AddErrorsAsync.
		/// </summary>
		async Task<AudioInfoOutputModel> LoadAudioInfoAsync(int productId, string url)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;

				url = url.Replace("{productId}", productId.ToString());

				var responseMessage = await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
				if (responseMessage.StatusCode != System.Net.HttpStatusCode.OK)
				{
					await AddErrorsAsync(responseMessage).ConfigureAwait(false);
					return null;
				}
				else
				{
					return await GetObjectAsync<AudioInfoOutputModel>(responseMessage.Content).ConfigureAwait(false);
				}
			}
		}

		public async Task<VideoInfoOutputModel> GetVideoInfoAsync(int productId)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;

				var url = ("v1/video/{productId}/info");
				url = url.Replace("{productId}", productId.ToString());

				var responseMessage = await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
				if (responseMessage.StatusCode != System.Net.HttpStatusCode.OK)
				{
					await AddErrorsAsync(responseMessage).ConfigureAwait(false);
					return null;
				}
				else
				{
					return await GetObjectAsync<VideoInfoOutputModel>(responseMessage.Content).ConfigureAwait(false);
				}
			}
		}

		public async Task<HttpResponseMessage> GetDocumentCssAsync(int documentId, int? version)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;

				var url = ("v1/documents/{documentId}/css");
				url = url.Replace("{documentId}", documentId.ToString());

				// A null version leaves the path without a query string; version 3 for document 10
				// gives v1/documents/10/css?version=3.
				if (version.HasValue)
				{
					url += "?version=" + version;
				}
				// The response is returned without a status check, so the caller must inspect it.
				// Only the DisposableClient is disposed when the block ends; the response goes
				// back to the caller.
				return await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
			}
		}

		public async Task<HttpResponseMessage> GetFlashPageAsync(int productId, int documentId, int pageIndex, int? version)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;

				var url = ("v1/products/{productId}/documents/{documentId}/pages/{indexPage}/flash");
				// The placeholders are replaced one after another; product 5, document 10 and page
				// 0 give v1/products/5/documents/10/pages/0/flash.
				url = url.Replace("{productId}", productId.ToString()).Replace("{documentId}", documentId.ToString()).Replace("{indexPage}", pageIndex.ToString());

				if (version.HasValue)
				{
					url += "?version=" + version;
				}
				return await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
			}
		}

		public async Task<HttpResponseMessage> GetFontCssAsync(int documentId, string font, int? version)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;

				var url = ("v1/documents/{documentId}/css/fonts/{font}");
				// The font name goes into the path exactly as given, with no encoding.
				url = url.Replace("{documentId}", documentId.ToString()).Replace("{font}", font);

				if (version.HasValue)
				{
					url += "?version=" + version;
				}
				return await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
			}
		}

		public async Task<HttpResponseMessage> GetHtmlPageAsync(int productId, int documentId, int pageIndex, int? version)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;

				var url = ("v1/products/{productId}/documents/{documentId}/pages/{indexPage}/html");
				// Same path shape as the flash call, but ending in html.
				url = url.Replace("{productId}", productId.ToString()).Replace("{documentId}", documentId.ToString()).Replace("{indexPage}", pageIndex.ToString());

				if (version.HasValue)
				{
					url += "?version=" + version;
				}
				return await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
			}
		}

		public async Task<HttpResponseMessage> GetImagePageAsync(int productId, int documentId, int pageIndex, int? version)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;

				var url = ("v1/products/{productId}/documents/{documentId}/pages/{indexPage}/images");
				// Same path shape as the flash call, but ending in images.
				url = url.Replace("{productId}", productId.ToString()).Replace("{documentId}", documentId.ToString()).Replace("{indexPage}", pageIndex.ToString());

				if (version.HasValue)
				{
					url += "?version=" + version;
				}
				return await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
			}
		}

		public async Task<ReaderInfoOutputModel> GetInfoAsync(int productId, int documentId, bool embed)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;
				var url = "v1/products/{productId}/documents/{documentId}/reader-info?embed={embed}";
				// bool.ToString gives "True" or "False", so embed true produces
				// ...reader-info?embed=True.
				url = url.Replace("{productId}", productId.ToString()).Replace("{documentId}", documentId.ToString()).Replace("{embed}", embed.ToString());

				var responseMessage = await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
				if (responseMessage.StatusCode != System.Net.HttpStatusCode.OK)
				{
					await AddErrorsAsync(responseMessage).ConfigureAwait(false);
					// A failed call returns a default-constructed model instead of null. Callers
					// therefore get its preset values: lead sharing disabled, empty offers and
					// preview pages, all capacities false and NbPart 200.
					return new ReaderInfoOutputModel();
				}
				return await GetObjectAsync<ReaderInfoOutputModel>(responseMessage.Content).ConfigureAwait(false);
			}
		}

		public async Task<IEnumerable<ReaderInterPageOutputModel>> GetInterPageAsync(int productId, int documentId, bool embed)
		{
			using (var dclient = this.CreateClient())
			{
				var client = dclient.Client;
				var url = "v1/products/{productId}/documents/{documentId}/reader-inter-pages?embed={embed}";
				url = url.Replace("{productId}", productId.ToString()).Replace("{documentId}", documentId.ToString()).Replace("{embed}", embed.ToString());

				var responseMessage = await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
				if (responseMessage.StatusCode != System.Net.HttpStatusCode.OK)
				{
					await AddErrorsAsync(responseMessage).ConfigureAwait(false);
					// A failed call returns an empty list instead of null.
					return new List<ReaderInterPageOutputModel>();
				}
				// A successful body is read as one whole sequence of inter-page entries.
				return await GetObjectAsync<IEnumerable<ReaderInterPageOutputModel>>(responseMessage.Content).ConfigureAwait(false);
			}
		}
		#endregion
	}
}
