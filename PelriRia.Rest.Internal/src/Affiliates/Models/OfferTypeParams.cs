/*
 * Parameters for one affiliate and offer type, returned by GetOfferTypeParamsAsync;
 * MaxNbAccountToCreate is a plain int and cannot be null.
 */
namespace PelriRia.Rest.Internal.Affiliates.Models
{
    public class OfferTypeParams
    {
        public int AffiliateId { get; set; }

        public int OfferTypeId { get; set; }

        public string DiscountCode { get; set; }

        public int MaxNbAccountToCreate { get; set; }

        public string CountryCode { get; set; }
    }
}
