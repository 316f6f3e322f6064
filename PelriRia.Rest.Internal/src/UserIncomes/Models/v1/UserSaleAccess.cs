namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    using System;

    /// <summary>
    /// The way a product has been downloaded
    /// </summary>
    [Flags]
    public enum UserSaleAccess
    {
        /// <summary>
        /// As downloadable file
        /// </summary>
        Download = 1,

        /// <summary>
        /// Streamble
        /// </summary>
        Streaming = 2,

        /// <summary>
        /// Print On Demand
        /// </summary>
        POD = 4,
    }
}
