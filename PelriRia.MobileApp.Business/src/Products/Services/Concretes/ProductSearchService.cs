/*
 * Runs product searches through the mobile app REST API and turns the results into business
 * product models. A search forwards every filter in one request. It then publishes a SaveRights
 * command holding the current account's rights level for each returned product, and converts the
 * products. The static helpers choose a thumbnail and map a single search item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.Rest.Models.Products;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
	public class ProductSearchService : IProductSearchService
	{
		private readonly IAccountProvider accountProvider;
		private readonly IMobileAppRequest mobileAppRequest;
		private readonly IMessageSender messageSender;

		public ProductSearchService(
		IAccountProvider accountProvider,
		IMobileAppRequest mobileAppRequest,
		IMessageSender messageSender)
		{
			this.accountProvider = accountProvider;
			this.mobileAppRequest = mobileAppRequest;
			this.messageSender = messageSender;
		}

		/// <summary>
		/// Same rule as the product service: the narrowest thumbnail wider than 200, else the first
		/// entry, else null. Site-relative paths get the site origin prefixed.
		/// </summary>
		public static string GetThumbnailUrl(IEnumerable<ImageUrlOutput> thumbnails)
		{
			// Get a thumbnail with Width > 200 or the first thumbnail found.
			var url = thumbnails.OrderBy(c => c.Width).FirstOrDefault(c => c.Width > 200) ?? thumbnails.FirstOrDefault();

			if (url == null)
			{
				return null;
			}

			var thumb = url.Url;

			if (thumb.StartsWith("/"))
			{
				thumb = "https://www.pelriria.com" + thumb;
			}

			return thumb;
		}

		public static ProductModel Map(ProductSearchItemOutputModel model)
		{
			// Authors are joined with a comma and space, so A and B become "A, B". A null author
			// list makes string.Join throw ArgumentNullException.
			return new ProductModel
			{
				Id = model.Id,
				Author = string.Join(", ", model.Authors),
				Description = model.Description,
				Title = model.Title,
				ImageUrl = GetThumbnailUrl(model.ThumbnailUrls),
				Extensions = model.PublicFormatExtensions,
				EstimatedReadTime = model.EstimatedReadTime
			};
		}

		/// <summary>
		/// productIds must not be null, since it is copied with ToList. Skip and take default to
		/// the first page of 10.
		/// </summary>
		public async Task<ProductSearchOutput> SearchProductsAsync(string quickSearch, IEnumerable<int> productIds, int? themeId, IEnumerable<string> offerTypes, bool isAdultContent, IEnumerable<int> excludedThemeId, int? categoryId, IEnumerable<int> excludedCategoryId, IEnumerable<int> tagsId, IEnumerable<string> sort, int skip = 0, int take = 10)
		{
			var result = await this.mobileAppRequest.SearchAsync(new ProductSearchRequest
			{
				ExcludedThemeId = excludedThemeId,
				ExcludedCategoryId = excludedCategoryId,
				CategoryId = categoryId,
				IsAdultContent = isAdultContent,
				OfferTypes = offerTypes,
				ProductIds = productIds.ToList(),
				QuickSearch = quickSearch,
				Skip = skip,
				Sort = sort,
				Take = take,
				ThemeId = themeId,
				TagsId = tagsId
			});

			// No request error is checked before reading the result. Rights are tagged with the
			// account provider's current account.
			var userId = accountProvider.CurrentAccount.Id;
			var rightsModels = result.Products.Select(p => new ProductRightsModel
			{
				UserId = userId,
				Level = p.Right,
				ProductId = p.Id
			}).ToList();
			// Rights are sent before the products are converted for the return value.
			this.messageSender.Send(new SaveRights() { RightsModels = rightsModels });

			return new ProductSearchOutput
			{
				TotalResults = result.TotalResults,
				Products = ModelConverts.ToBusinessProductModels(result.Products)
			};

		}
	}
}
