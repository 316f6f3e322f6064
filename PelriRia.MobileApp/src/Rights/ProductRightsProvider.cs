/*
 * Answers whether a user may read a product from the stored rights row for that user and product
 * pair.
 */
using System;
using System.Linq;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.Rights
{
	public class ProductRightsProvider : IProductRightsProvider
	{
		private readonly IProductRightsRepository rightsRepository;

		public ProductRightsProvider(IProductRightsRepository rightsRepository)
		{
			this.rightsRepository = rightsRepository;
		}

		public bool CanUserReadBook(int productId, int userId)
		{
			try
			{
				var rights = rightsRepository.Find(r => r.UserId == userId && r.ProductId == productId).FirstOrDefault();
				// With no matching row, the lifted comparison on null yields false, so a missing
				// row and a level under 110 give the same answer.
				return rights?.Level >= 110;
			}
			catch (Exception e)
			{
				ErrorReportingUtility.Report(e);
				return false;
			}
		}
	}
}
