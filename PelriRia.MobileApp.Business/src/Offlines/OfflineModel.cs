/*
 * One user's offlined product, with its offline date and a flag to skip auto-download.
 */
using System;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Business.Offlines
{
	public class OfflineModel
	{
		public DateTime OfflinedDate { get; set; }

		public ProductModel Product { get; set; }

		public int UserId { get; set; }
		
		public bool SkipAutoDownload { get; set; }
	}
}
