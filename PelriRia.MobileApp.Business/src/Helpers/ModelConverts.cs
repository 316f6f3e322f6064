/*
 * Maps REST product models to business ProductModel instances, choosing a cover image and
 * converting offer types along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.RemoteModels;

namespace PelriRia.MobileApp.Business.Helpers
{
    public static class ModelConverts
    {
        /// <summary>
        /// This is lazy, so each element is converted only when enumerated, and again on every
        /// pass.
        /// </summary>
        public static IEnumerable<ProductModel> ToBusinessProductModels(this IEnumerable<Rest.MobileApp.Models.ProductModel> models) => models.Select(ToBusinessProductModel);
       

        public static ProductModel ToBusinessProductModel(this Rest.MobileApp.Models.ProductModel model)
        {
            // The configured default cover stays when the product has no images; otherwise the
            // widest image is used.
            var url = Config.DefaultCoverUrl;

            if (model.ImageUrls.Any())
            {
                var maxWidth = model.ImageUrls.Max(i => i.Width);
                // If several images share the maximum width, the first of them is used.
                url = model.ImageUrls.First(i => i.Width == maxWidth).Url;
            }

            var offers = Enumerable.Empty<ProductOfferModel>();
            // A null offer list becomes empty. The Select is lazy, so Convert runs, and can throw
            // for an unknown type, only when Offers is enumerated.
            if (model.Offers != null)
            {
                offers = model.Offers.Select(o => new ProductOfferModel
                {
                    Type = Convert(o.Type)
                });
            }
 
            // Extract and ChaptersList stay null when their sources are null. Each chapter's title
            // becomes its ChapterFileName, and RentalPrice comes from RentalPriceByPages.
            return new ProductModel
            {
                Id = model.Id,
                Title = model.Title,
                ImageUrl = url,
                Extensions = model.Extensions,
                Extract = model.Extract is null ? null : new ProductExtractModel { Extensions = model.Extract.Extensions},
                ChaptersList =  model.PlaylistModel?.Select(cm=> new AudioChapterModel {ChapterDuration = cm.ChapterDuration, DocumentId = cm.DocumentId, OrderId = cm.OrderId, ChapterFileName = cm.Title}),
                Narrator = model.Narrator,
                Offers = offers,
                Author = model.Author,
                Description = model.Description,
                EstimatedReadTime = model.EstimatedReadTime,
                OwnerDisplayableUserName = model.OwnerDisplayableUserName,
                OwnerUserName = model.OwnerUserName,
                RentalPrice = model.RentalPriceByPages,
                ThemeId = model.ThemeId,
                RootThemeId = model.RootThemeId,
                CategoryId = model.CategoryId,
                DocumentProtectionTypeName = model.DocumentProtectionTypeName,
                NumberOfPages = model.NumberOfPages,
                LanguagesIsoCode = model.LanguagesIsoCode,
            };
        }


        /// <summary>
        /// Purchase maps to Buy; the other three known types map to the member with the same name.
        /// </summary>
        internal static ProductOfferType Convert(Rest.MobileApp.Models.ProductOfferType type)
        {
            switch (type)
            {
                case Rest.MobileApp.Models.ProductOfferType.Free:
                    return ProductOfferType.Free;
                case Rest.MobileApp.Models.ProductOfferType.Purchase:
                    return ProductOfferType.Buy;
                case Rest.MobileApp.Models.ProductOfferType.Subscription:
                    return ProductOfferType.Subscription;
                case Rest.MobileApp.Models.ProductOfferType.PrintOnDemand:
                    return ProductOfferType.PrintOnDemand;
                default:
                    // Any value outside the four handled types throws instead of falling back to a
                    // default.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
