/*
 * Models one way to obtain a product, identified only by its offer type. Two offers are equal when
 * they share the runtime type and Type. Each offer hashes to the enum's integer value, which
 * ProductModel relies on when comparing and hashing its offer lists.
 */
using System;

namespace PelriRia.MobileApp.Business.Products
{
    /// <summary>
    /// model of shared business object to handle product offers on Android/IOS/UWP views
    /// </summary>
    public class ProductOfferModel
    {
        public ProductOfferType Type { get; set; }

        protected bool Equals(ProductOfferModel other)
        {
            return Type == other.Type;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ProductOfferModel)obj);
        }

        public override int GetHashCode()
        {
            return (int)Type;
        }
    }
}
