/*
 * Declares no members beyond IPelriRiaRequest, so it exposes only Error.
 */
namespace PelriRia.Rest
{
    public interface IAccountEventRequest : IPelriRiaRequest
    {
    }
}
