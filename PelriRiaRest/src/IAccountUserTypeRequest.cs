/*
 * Nothing beyond IPelriRiaRequest is declared, so only Error is exposed.
 */
namespace PelriRia.Rest
{
    public interface IAccountUserTypeRequest : IPelriRiaRequest
    {
    }
}
