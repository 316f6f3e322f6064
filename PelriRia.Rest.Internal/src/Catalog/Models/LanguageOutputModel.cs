/*
 * Data holder for a language entry: an int Id, a Label and the IsoCode2 and IsoCode3 strings.
 */
namespace PelriRia.Rest.Internal.Catalog.Models
{
    public class LanguageOutputModel
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public string IsoCode2 { get; set; }
        public string IsoCode3 { get; set; }
    }
}
