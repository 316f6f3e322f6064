/*
 * Adds nothing to IPelriRiaRequest; Error is its only member.
 */
namespace PelriRia.Rest
{
    public interface IAccountPublisherRequest : IPelriRiaRequest
    {
    }
}
