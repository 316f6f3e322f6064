namespace PelriRia.MobileApp.Business.Products
{
using System;

/// <summary>
/// Extension for product files.
/// </summary>
[Flags]
public enum ProductExtension
{
    /// <summary>
    /// Flag values are powers of two, so they can be combined, for example Epub|Pdf = 3.
    /// </summary>
    Unknown = 0,
    Epub = 1,
    Pdf = 2,
    Mp3 = 4
}
}
