/*
 * Declares nothing beyond IPelriRiaRequest, so it exposes only Error.
 */
namespace PelriRia.Rest
{
    public interface IProductSearchRequest : IPelriRiaRequest
    {
    }
}
