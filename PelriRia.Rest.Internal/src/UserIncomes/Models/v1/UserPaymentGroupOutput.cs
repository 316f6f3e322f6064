namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    /// <summary>
    /// Entity of the output payload for a payment group
    /// </summary>
    public class UserPaymentGroupOutput
    {
        /// <summary>
        /// Name is the value used as groupName in the seller payment routes.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public string Label { get; set; }
    }
}
