/*
 * Loads products and audiobook info from remote services and maps REST product models into
 * business ProductModel instances. The static helpers pick a cover thumbnail, translate offer type
 * names into offer models, and map a REST product, reporting and rethrowing any mapping failure.
 * The instance methods fetch one or several products through the mobile app request and map each
 * with Map. They also fetch audiobook info directly over HTTP from a streaming endpoint.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products.RemoteModels;
using PelriRia.MobileApp.Business.Products.Services.Exceptions;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.Rest.Models.Products;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
	public class ProductRemoteService : IProductRemoteService
	{
		private readonly IMobileAppRequest mobileAppRequest;

		public ProductRemoteService(IMobileAppRequest mobileAppRequest)
		{
			this.mobileAppRequest = mobileAppRequest;
		}

		/// <summary>
		/// Sorting before the filter yields the narrowest thumbnail wider than 200. Widths 100,
		/// 500, 300 give 300, while widths 100, 150 fall back to the first entry in its original
		/// order. An empty list returns null.
		/// </summary>
		public static string GetThumbnailUrl(List<ProductGetThumbnailUrl> thumbnails)
		{
			// Get a thumbnail with Width > 200 or the first thumbnail found.
			var url = thumbnails.OrderBy(c => c.Width).FirstOrDefault(c => c.Width > 200) ?? thumbnails.FirstOrDefault();

			if (url == null)
			{
				return null;
			}

			var thumb = url.Url;

			// Site-relative paths are made absolute by prefixing the site origin; absolute URLs
			// pass through unchanged.
			if (thumb.StartsWith("/"))
			{
				thumb = "https://www.pelriria.com" + thumb;
			}

			return thumb;
		}

		/// <summary>
		/// Lazily maps the offer type names picked by the selector and drops unknown names. Only a
		/// completely empty source yields a single default Subscription offer, so a source holding
		/// only unknown names yields nothing. The source is enumerated a second time for that
		/// emptiness check.
		/// </summary>
		public static IEnumerable<ProductOfferModel> GetOffers<T>(IEnumerable<T> offers, Func<T, string> selector)
		{
			foreach (var offer in offers)
			{
				switch (selector(offer))
				{
					case "Buy":
						yield return new ProductOfferModel
						{
							Type = ProductOfferType.Buy,
						};
						break;

					case "Free":
						yield return new ProductOfferModel
						{
							Type = ProductOfferType.Free,
						};
						break;

					case "Subscription":
						yield return new ProductOfferModel
						{
							Type = ProductOfferType.Subscription,
						};
						break;
				}
			}

			if (!offers.Any())
			{
				yield return new ProductOfferModel
				{
					Type = ProductOfferType.Subscription,
				};
			}
		}

		public static IEnumerable<ProductOfferModel> GetOffers(IEnumerable<ProductGetOfferModel> offers)
		{
			return GetOffers(offers, o => o.OfferTypeName);
		}

		public static ProductModel Map(Rest.MobileApp.Models.ProductModel model)
		{
			// A null product is treated as access denied. This throw happens before the try, so it
			// is not reported.
			if (model is null) throw new AccessToProductDeniedException();
			try
			{
				// Replaces a missing playlist on the input model itself, so the chapter projection
				// always has a source.
				if (model.PlaylistModel == null) model.PlaylistModel = new List<Rest.MobileApp.Models.AudioChapterModel>();
				// Only document id and duration are copied per chapter, and both duration fields
				// take the estimated read time. A missing first image falls back to the configured
				// default cover. The chapter and offer projections are deferred, so they run when
				// the result is enumerated, outside this try.
				return new ProductModel
				{
					Id = model.Id,
					ChaptersList = model.PlaylistModel?.Select(ad => new RemoteModels.AudioChapterModel
					{
						DocumentId = ad.DocumentId,
						ChapterDuration = ad.ChapterDuration
					}),
					NumberOfPages = model.NumberOfPages,
					AudioBookDuration = model.EstimatedReadTime,
					Description = model.Description,
					EstimatedReadTime = model.EstimatedReadTime,
					Title = model.Title,
					LanguagesIsoCode = model.LanguagesIsoCode,
					Author = model.Author,
					DocumentProtectionTypeName = model.DocumentProtectionTypeName,
					Narrator = model.Narrator,
					ImageUrl = model.ImageUrls.FirstOrDefault()?.Url ?? Config.DefaultCoverUrl,
					Offers = model.Offers.Select(s => new ProductOfferModel() { Type = ModelConverts.Convert(s.Type) }),
					Extract = model.Extract is null ? null : new ProductExtractModel()
					{
						Extensions = model.Extract?.Extensions,
					},
					ThemeId = model.ThemeId,
					CategoryId = model.CategoryId,
					Extensions = model.Extensions
				};
			}
			catch (Exception ex)
			{
				// Attaches the serialized input model to the report, then rethrows with the
				// original stack.
				ErrorReportingUtility.Report(ex, nameof(Map), nameof(ProductRemoteService), new Dictionary<string, string>() { { "ProductModel", JsonConvert.SerializeObject(model) } }, "");
				throw;
			}
		}

		public async Task<IEnumerable<ProductModel>> GetProductsAsync(IEnumerable<int> ids)
		{
			var results = await this.mobileAppRequest.GetProducts(ids);

			// Any error message aborts with the first message; a status code alone does not.
			if (this.mobileAppRequest.Error != null && this.mobileAppRequest.Error.Messages.Any())
			{
				throw new Exception(this.mobileAppRequest.Error.Messages.First());
			}
			// Mapping is deferred, so a null entry throws AccessToProductDeniedException only when
			// the caller enumerates.
			return results.Select(Map);
		}

		public async Task<AudioInfoModel> GetAudioBookInfoFromStreamingAPI(string baseStreamingUrl, int productId, string authToken)
		{
			// The base URL must end with its path separator: base {base} and product 42 give
			// {base}42/info.
			string url = $"{baseStreamingUrl}{productId}/info";
			var stringResp = string.Empty;
			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Get,
				RequestUri = new Uri(url)
			};
			// The auth token travels in the YS-AUTH header.
			request.Headers.Add("YS-AUTH", authToken);
			// A new client is created and disposed for each call.
			using (var client = new HttpClient())
			{
				var response = await client.SendAsync(request);
				// The body is read before the status check so the failure message can include it.
				stringResp = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
				{
					throw new Exception($"Reason: {response.ReasonPhrase}\n Content:{stringResp}");
				}
				var obj = JsonConvert.DeserializeObject<AudioInfoModel>(stringResp);
				return obj;
			}
		}

		public async Task<ProductModel> GetProductAsync(int id)
		{
			var result = await mobileAppRequest.GetProduct(id);
			try
			{
				return Map(result);
			}
			catch (Exception ex)
			{
				var additionalData = new Dictionary<string, string>() { { "ProductId" , id.ToString() } };
				// Records whether the request returned nothing, which is the access-denied case,
				// and the serialized result when there was one. A failure inside Map's try is
				// reported there and again here with the product id.
				additionalData.Add("IsProductResultNull", (result == null).ToString());
				if (result != null) additionalData.Add("ProductResult", JsonConvert.SerializeObject(result));
				ErrorReportingUtility.Report(ex, nameof(GetProductAsync), nameof(ProductRemoteService), additionalData, "### Error in Product MAP.");
				throw;
			}
		}

		static TimeSpan GetAudioBookTimeSpan(IEnumerable<ProductGetDocument> chapters)
		{
			var total = TimeSpan.Zero;
			foreach (var chapter in chapters)
			{
				// Each chapter contributes the duration of the first property of its first mp3
				// format. A chapter without an mp3 format throws InvalidOperationException.
				total += chapter.Formats.First(f => f.Extension == "mp3").Properties.First().Duration;
			}

			return total;
		}
	}
}
