/*
 * A payment type with its id, name and label; both text fields are nullable.
 */
#nullable enable

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserPaymentTypeOutput
    {
        public int Id { get; set; }

        public string? Name { get; set; }

        public string? Label { get; set; }
    }
}
