/*
 * No members of its own; it exposes only Error from IPelriRiaRequest.
 */
namespace PelriRia.Rest
{
    public interface IProductSuggestRequest : IPelriRiaRequest
    {
    }
}
