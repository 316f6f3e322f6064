/*
 * Video product description from the video info call, linking a product to one document with its
 * duration and display data.
 */
namespace PelriRia.Rest.Internal.Streaming.Model
{
	public class VideoInfoOutputModel
	{
		public int ProductId { get; set; }

		public int DocumentId { get; set; }


		public double TotalDuration {get;set;}

		public string Thumbnail { get; set; }

		public string Author { get; set; }

		public string Title { get; set; }

		public bool IsExtract { get; set; }
	}
}
