/*
 * Update body naming the task and account, with the new state and comment.
 */
namespace PelriRia.Rest.Internal.Products.Models
{
    public class ProductTaskUpdateInput
    {
        public string State { get; set; }

        public string Comment { get; set; }

        public int AccountId { get; set; }

        public int TaskId { get; set; }
    }
}
