/*
 * Data holder for a license entry: Id, Label, Name, Description and an int Position.
 */
namespace PelriRia.Rest.Internal.Catalog.Models
{
    public class LicenseOutputModel
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Position { get; set; }
    }
}
