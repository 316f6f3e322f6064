/*
 * User action keyed by an integer id, with a boolean Embed flag added.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductAction : MadeByUserActionBase<int>
    {
        public bool Embed { get; set; }
    }
}
