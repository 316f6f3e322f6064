/*
 * Exception signalling that access to a product was refused, with an optional message.
 */
using System;

namespace PelriRia.MobileApp.Business.Products.Services.Exceptions
{
    public class AccessToProductDeniedException : Exception
    {
        public AccessToProductDeniedException()
        {
        }

        public AccessToProductDeniedException(string message) : base(message)
        {

        }
    }
}
