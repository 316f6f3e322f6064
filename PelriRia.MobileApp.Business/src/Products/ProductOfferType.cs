/*
 * A set of offer-kind flags. Each value is its own bit, so offers can be combined: for example,
 * Buy | Rental equals 0x12.
 */
namespace PelriRia.MobileApp.Business.Products
{
using System;

[Flags]
public enum ProductOfferType
{
    None = 0,
    Free = 0x01,
    Buy = 0x02,
    Subscription = 0x04,
    PrintOnDemand = 0x08,
    Rental = 0x10,
    Preview = 0x20,
    Loan = 0x40
}
}
