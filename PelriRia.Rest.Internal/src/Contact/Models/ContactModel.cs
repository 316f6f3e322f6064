/*
 * Carries a support message with the sender's email and user name, a subject and a recipient.
 */
namespace PelriRia.Rest.Internal.Contact.Models
{
  public class ContactModel
  {
    public string Email { get; set; }
    public string UserName { get; set; }
    public string Message { get; set; }
    public string Subject { get; set; }
    public string Recipient { get; set; }
  }
}
