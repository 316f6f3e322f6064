/*
 * Adds subscriber status and cobranding to the Facebook account payload read on Facebook sign-in.
 */
using PelriRia.Rest.Models.Accounts;

namespace PelriRia.Rest.MobileApp.Models
{
    public class MobileFacebookAccount : FacebookAccountGetModel
    {
        public bool IsSubscriber { get; set; }
        public string Cobranding { get; set; }
    }
}
