/*
 * Holds the account returned by sign-in and account creation: identity, auth token, tracking id,
 * subscriber flag and cobranding, plus the additional-right flag with its optional expiry.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class MobileAccountModel
    {
        public string UserName { get; set; }
        public int Id { get; set; }
        public string Email { get; set; }
        public string ImageUrl { get; set; }
        public string Token { get; set; }
        public Guid TrackingId { get; set; }
        public bool IsSubscriber { get; set; }
        public string Cobranding { get; set; }
        public bool AdditionnalRightRequired { get; set; }
        public DateTime? AdditionnalRightExpiration { get; set; }
    }
}
