/*
 * User state from the user-state routes; ExpireDate may be null.
 */
using System;

namespace PelriRia.Rest.Internal.Affiliates.Models
{
    public class DigitalVirgoUserState
    {
        public string PaymentState { get; set; }

        public DateTime? ExpireDate { get; set; }
    }
}
