namespace PelriRia.Rest.Models.Products
{
    /// <summary>
    /// Right level of the account on one product.
    /// </summary>
    public class ProductRightModel
    {
        public int Id { get; set; }

        public int Level { get; set; }
    }
}
