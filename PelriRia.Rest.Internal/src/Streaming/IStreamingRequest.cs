/*
 * Declares streaming reads: audio info in two versions and video info by product id, and reader
 * info and inter-pages by product, document and embed flag. The CSS and page methods return the
 * HttpResponseMessage itself instead of a parsed model, so callers read its content; the message
 * is IDisposable.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Streaming.Model;

namespace PelriRia.Rest.Internal.Streaming
{
	public interface IStreamingRequest : IPelriRiaRequest
	{
		Task<AudioInfoOutputModel> GetAudioInfoAsync( int productId );
		Task<AudioInfoOutputModel> GetAudioInfoV2Async( int productId );
		Task<VideoInfoOutputModel> GetVideoInfoAsync( int productId );

		Task<ReaderInfoOutputModel> GetInfoAsync( int productId, int documentId, bool embed );
		/// <summary>
		/// version is an optional int? on all five methods that return a raw response.
		/// </summary>
		Task<HttpResponseMessage> GetDocumentCssAsync( int documentId, int? version );
		Task<HttpResponseMessage> GetFontCssAsync( int documentId, string font, int? version );
		/// <summary>
		/// pageIndex picks one page, and the HTML, image and Flash variants share the same
		/// parameter list.
		/// </summary>
		Task<HttpResponseMessage> GetHtmlPageAsync( int productId, int documentId, int pageIndex, int? version );
		Task<HttpResponseMessage> GetImagePageAsync( int productId, int documentId, int pageIndex, int? version );
		Task<HttpResponseMessage> GetFlashPageAsync( int productId, int documentId, int pageIndex, int? version );

		Task<IEnumerable<ReaderInterPageOutputModel>> GetInterPageAsync( int productId, int documentId, bool embed );
	}
}
