/*
 * Declares no members beyond IPelriRiaRequest, leaving only Error.
 */
namespace PelriRia.Rest
{
    public interface IEmbedRequest : IPelriRiaRequest
    {
    }
}
