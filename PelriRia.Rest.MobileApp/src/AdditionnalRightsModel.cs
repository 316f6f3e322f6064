/*
 * Carries whether an additional right is required and its optional expiry date.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class AdditionnalRightsModel
    {
        public bool HasAdditionnalRightRequired { get; set; }

        public DateTime? ExpireDate { get; set; }
    }
}
