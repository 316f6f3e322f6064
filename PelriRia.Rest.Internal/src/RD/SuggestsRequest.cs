/*
 * Pushes documents to a suggestion service and queries it for similar documents, at a
 * caller-supplied base URL and without an authorization token. AddItemAsync puts the model type in
 * the query string. Both queries put the model type, filter and count in the JSON body instead.
 * The v1 query returns an empty sequence when the result or its id list is null. The v2 query puts
 * a new SuggestSimilarDocuments in place of a null result, so neither query returns null.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.RD;
using PelriRia.Rest.Internal.RD.Models;

namespace PelriRia.Rest.Internal.RD
{
    internal class SuggestsRequest : PelriRiaRequest, ISuggestsRequest
    {
        public SuggestsRequest(string baseUrl, Func<DisposableClient> clientFactory)
            : base(clientFactory)
        {
            this.BaseUrl = baseUrl;
        }

        public Task AddItemAsync(int id, string text, string modelType, string languageIsoCode, object metas)
        {
            var url = "/helios-rest/v1/push";
            url = url + "?using_model=" + modelType;

            return this.PostAsync(url, new
            {
                external_id = id,
                text,
                language = languageIsoCode.ToUpperInvariant(),
                metas
            });
        }

        /// <summary>
        /// Retourne la liste des documents suggérés
        /// </summary>
        /// <param name="id">Document id</param>
        /// <param name="take">nb de documents</param>
        public async Task<IEnumerable<int>> SuggestAsync(int id, string modelType, string filter, int take)
        {
            // description URL d'appel
            string url = "/helios-rest/v1/query/similar_docs";

            var parameter = new { external_id = id, take, json_filter = filter, using_model = modelType };
            var result = await PostWithResultAsync<ResultItem>(url, parameter).ConfigureAwait(false);

            if (result == null || result.external_ids == null)
            {
                return System.Linq.Enumerable.Empty<int>();
            }
            return result.external_ids;
        }
        /// <summary>
        /// Retourne la liste des documents suggérés
        /// </summary>
        /// <param name="id">Document id</param>
        /// <param name="take">nb de documents</param>
        public async Task<SuggestSimilarDocuments> SuggestSimilarDocumentsAsync(int id, string modelType, string filter, int take)
        {
            // description URL d'appel
            string url = "/helios-rest/v2/query/similar_docs";

            var parameter = new { external_id = id, take, json_filter = filter, using_model = modelType };
            var result = await PostWithResultAsync<SuggestSimilarDocuments>(url, parameter).ConfigureAwait(false);

            // Only a null result is replaced; a result whose external_ids is null is returned as
            // it is.
            return result ?? new SuggestSimilarDocuments();
        }

        #region internal class
        public class ResultItem
        {
            public List<int> external_ids { get; set; }
        }
        #endregion
    }
}
