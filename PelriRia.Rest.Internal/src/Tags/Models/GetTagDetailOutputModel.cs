/*
 * One tag from the tag lookups: id, text value and source id.
 */
namespace PelriRia.Rest.Internal.Tags.Models
{
    public class GetTagDetailOutputModel
    {
        public int Id { get; set; }

        public string Value { get; set; }

        public int SourceId { get; set; }
    }
}
