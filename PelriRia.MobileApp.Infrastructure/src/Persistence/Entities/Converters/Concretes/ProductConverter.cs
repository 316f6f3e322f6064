/*
 * Translates catalogue products between the stored ProductEntity and the ProductModel used by
 * business code, with one Convert overload for each direction. Writing copies the scalar fields
 * one to one. Reading copies the same scalar fields back and also turns the integer flag columns
 * for extensions and offers into lists. It does this by giving FlagHelpers the column value
 * together with a table that pairs each candidate result with its bit. The extension table is
 * static and shared by every call, while the offer table is built anew on each read.
 */
using System;
using System.Collections.Generic;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{

    /// <summary>
    /// Converts products; extensions and offers are stored as bit flags and expanded into lists
    /// only when reading.
    /// </summary>
    class ProductConverter : EntityConverterBase<ProductEntity, ProductModel>
    {
        /// <summary>
        /// Two keys share the Epub bit, so "zip" cannot survive a round trip: reading a flag set
        /// with Epub yields whichever entries the helper matches, both "epub" and "zip" in
        /// principle.
        /// </summary>
        private static readonly Dictionary<string, int> extensionMappings = new Dictionary<string, int>
                                                                            {
                                                                                {"epub", ProductExtension.Epub.Value()},
                                                                                {"pdf", ProductExtension.Pdf.Value()},
                                                                                {"mp3", ProductExtension.Mp3.Value()},
																				{"zip", ProductExtension.Epub.Value()}
																			};

		/// <summary>
		/// Extensions and Offers are not written here, so saving a model leaves those flag columns
		/// at their entity defaults.
		/// </summary>
		protected override ProductEntity Convert(ProductModel model)
        {
            // Only the model's Id is renamed, to ProductId; every other field keeps its name. All
            // fourteen copied fields are also read back by the opposite overload, so they keep
            // their values when a model is saved and then read again.
            return new ProductEntity
                   {
                       ProductId = model.Id,
                       Author = model.Author,
                       Narrator = model.Narrator,
                       Description = model.Description,
                       ImageUrl = model.ImageUrl,
                       Title = model.Title,
                       EstimatedReadTime = model.EstimatedReadTime,
                       OwnerUserName = model.OwnerUserName,
                       OwnerDisplayableUserName = model.OwnerDisplayableUserName,
                       RentalPrice = model.RentalPrice,
                       ThemeId = model.ThemeId,
                       RootThemeId = model.RootThemeId,
                       CategoryId = model.CategoryId,
					   DocumentProtectionTypeName = model.DocumentProtectionTypeName
				   };
        }

        /// <summary>
        /// Reading is the only place that fills Extensions and Offers. A model that has just been
        /// written and read back therefore gets its lists from whatever flag values the entity
        /// already held, not from the model's own lists.
        /// </summary>
        protected override ProductModel Convert(ProductEntity entity)
        {
            // The offer table pairs one ProductOfferModel with each of the four offer types and
            // its bit value. The Offers column, cast to int, is passed with this table. Because
            // the dictionary and its keys are created inside this call, offer objects are never
            // shared through the table between one read and the next.
            return new ProductModel
                   {
                       Id = entity.ProductId,
                       Author = entity.Author,
                       Narrator = entity.Narrator,
                       Description = entity.Description,
                       ImageUrl = entity.ImageUrl,
                       Title = entity.Title,
                       Extensions = FlagHelpers.TransformFlagsToModels<string, ProductExtension>((int) entity.Extensions, extensionMappings),
                       Offers = FlagHelpers.TransformFlagsToModels<ProductOfferModel, ProductOfferType>((int) entity.Offers,
                           new Dictionary<ProductOfferModel, int>
                           {
                               {new ProductOfferModel { Type = ProductOfferType.Rental}, ProductOfferType.Rental.Value()},
                               {new ProductOfferModel { Type = ProductOfferType.Buy}, ProductOfferType.Buy.Value()},
                               {new ProductOfferModel { Type = ProductOfferType.Preview}, ProductOfferType.Preview.Value()},
                               {new ProductOfferModel { Type = ProductOfferType.Subscription}, ProductOfferType.Subscription.Value()},
                           }),
                       EstimatedReadTime = entity.EstimatedReadTime,
                       OwnerUserName = entity.OwnerUserName,
                       OwnerDisplayableUserName = entity.OwnerDisplayableUserName,
                       RentalPrice = entity.RentalPrice,
                       ThemeId = entity.ThemeId,
                       RootThemeId = entity.RootThemeId,
                       CategoryId = entity.CategoryId,
                       DocumentProtectionTypeName = entity.DocumentProtectionTypeName
                   };
        }
    }

}
