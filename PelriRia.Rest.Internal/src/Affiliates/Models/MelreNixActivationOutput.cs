/*
 * One entry of the by-month activation list; ActivationDate is never null.
 */
using System;

namespace PelriRia.Rest.Internal.Affiliates.Models
{
    public class MelreNixActivationOutput
    {
        public int AccountId { get; set; }

        public DateTime ActivationDate { get; set; }

        public int SubscriptionRenewalId { get; set; }
    }
}
