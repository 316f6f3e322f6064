/*
 * A thumbnail URL with pixel width and height that may be absent.
 */
namespace PelriRia.MobileApp.Business.Products.RemoteModels
{
	public class ThumbnailModel
	{
		public int? Height { get; set; }

		public string Url { get; set; }

		public int? Width { get; set; }
	}
}
