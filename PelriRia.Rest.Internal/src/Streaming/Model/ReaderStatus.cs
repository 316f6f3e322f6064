/*
 * Enumerates reader states; Available is the first member, so its value is 0 and it is the default
 * of an unset ReaderStatus.
 */
namespace PelriRia.Rest.Internal.Streaming.Model
{
	public enum ReaderStatus
	{
		Available,
		ErrorStreaming,
		StreamingUnavailable,
		NotFound,
		NotAuthorized,
		HtmlOwner
	}
}
