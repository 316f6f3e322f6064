/*
 * A format property that carries only a duration.
 */
using System;

namespace PelriRia.Rest.Models.Products
{
    public class ProductGetDocumentFormatProperty
    {
        public TimeSpan Duration { get; set; }
    }
}
