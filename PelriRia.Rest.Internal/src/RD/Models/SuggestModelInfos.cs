/*
 * Model description nested in SuggestSimilarDocuments as its model field, returned by the v2
 * similar-documents query.
 */
namespace PelriRia.Rest.Internal.RD.Models
{
    public class SuggestModelInfos
    {
        public int id { get; set; }

        public string modelFilePath { get; set; }

        public int datasetId { get; set; }
        
        public string datasetName { get; set; }

        public int input_size { get; set; }

        public int output_size { get; set; }
    }
}
