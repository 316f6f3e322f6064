/*
 * Converts a product extract between a list of extension names and the stored ProductExtension
 * value. One table of names (epub, pdf, mp3) and their enum values serves both directions through
 * FlagHelpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
	class ProductExtractConverter : EntityConverterBase<ProductExtractEntity, ProductExtractModel>
	{
		/// <summary>
		/// Shared table for both conversions, so a new extension needs an entry here to map either
		/// way.
		/// </summary>
		private readonly Dictionary<string, int> extensionMappings = new Dictionary<string, int>
		{
						{"epub", ProductExtension.Epub.Value()},
						{"pdf", ProductExtension.Pdf.Value()},
						{"mp3", ProductExtension.Mp3.Value()}
					};

		/// <summary>
		/// Passes 0 as the starting value together with the model's names and the table.
		/// </summary>
		protected override ProductExtractEntity Convert(ProductExtractModel model)
		{
			return new ProductExtractEntity
			{
				Extensions = (ProductExtension)FlagHelpers.TransformToFlags<string>(0, extensionMappings, model.Extensions)
			};
		}

		/// <summary>
		/// The stored value goes back to int and is expanded through the same table, then copied
		/// into a list.
		/// </summary>
		protected override ProductExtractModel Convert(ProductExtractEntity entity)
		{
			return new ProductExtractModel
			{
				Extensions = FlagHelpers.TransformFlagsToModels<string, ProductExtension>((int)entity.Extensions, extensionMappings).ToList()
			};
		}
	}

}
