/*
 * Declares no members of its own; only Error, from IPelriRiaRequest.
 */
namespace PelriRia.Rest
{
    public interface IAccountRequest : IPelriRiaRequest
    {
    }
}
