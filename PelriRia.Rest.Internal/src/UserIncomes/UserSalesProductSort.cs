namespace PelriRia.Rest.Internal.UserIncomes
{
    /// <summary>
    /// The sorting order for the sales order while retrieving sales
    /// </summary>
    public enum UserSalesProductSort
    {
        /// <summary>
        /// The Publish date.
        /// </summary>
        PublishDate,

        /// <summary>
        /// The Title
        /// </summary>
        Title
    }
}
