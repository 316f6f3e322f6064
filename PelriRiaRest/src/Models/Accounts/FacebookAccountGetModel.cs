/*
 * Account fields: id, e-mail, user name, tracking id, an auth token, and avatar links that each
 * have an optional width.
 */
using System;
using System.Collections.Generic;
using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest.Models.Accounts
{
    public class FacebookAccountGetModel
    {
        public int Id { get; set; }

        public string Email { get; set; }

        public string UserName { get; set; }

        public Guid TrackingId { get; set; }

        public string YsAuthToken { get; set; }

        public IEnumerable<ImageUrlOutput> AvatarUrls { get; set; }
    }
}
