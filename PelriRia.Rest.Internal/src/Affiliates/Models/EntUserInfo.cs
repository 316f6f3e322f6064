/*
 * User details returned by the user-info route. Property names stay in lower camel case as
 * written, so renaming one may change which JSON field it binds to; birthDate may be null, and uai
 * holds a list of strings.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Affiliates.Models
{
    public class EntUserInfo
    {
        public string level { get; set; }

        public string login { get; set; }

        public string lastName { get; set; }

        public string firstName { get; set; }

        public string externalId { get; set; }

        public DateTime? birthDate { get; set; }

        public string username { get; set; }

        public string type { get; set; }

        public IEnumerable<string> uai { get; set; }

        public string federatedIDP { get; set; }

        public Guid userId { get; set; }

        public bool hasApp { get; set; }

        public string schoolName { get; set; }
    }
}
