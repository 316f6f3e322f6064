/*
 * Declares one call that sends a support message built from a ContactModel and returns its outcome
 * as a bool.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Contact.Models;

namespace PelriRia.Rest.Internal.Contact
{
    public interface IContactRequest : IPelriRiaRequest
    {
        Task<bool> SendSupportMessageAsync(ContactModel contactModel);
    }
}
