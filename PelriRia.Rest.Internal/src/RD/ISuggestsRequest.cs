/*
 * Declares a suggestion service: AddItemAsync takes an id, text, model type, language ISO code and
 * untyped metas, and two queries take an id, model type, filter and take and return either int ids
 * or a SuggestSimilarDocuments result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.RD.Models;

namespace PelriRia.Rest.Internal.RD
{
	public interface ISuggestsRequest : IPelriRiaRequest
	{
		Task AddItemAsync( int id, string text, string modelType, string languageIsoCode, object metas );

		Task<IEnumerable<int>> SuggestAsync(int id, string modelType, string filter, int take);

		Task<SuggestSimilarDocuments> SuggestSimilarDocumentsAsync(int id, string modelType, string filter, int take);
	}
}
