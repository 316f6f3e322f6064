/*
 * Reads catalog reference data: user paths, licenses, languages, countries, classification types
 * and classification trees. Every method fills placeholders in a fixed relative path template,
 * opens a client from the factory inside a using block, and returns the inherited typed GetAsync
 * task for that path. Ids are written as integers and names are escaped before they go into the
 * path. The methods share no state beyond the factory and token held by the base class, so they
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security;
using System.Threading.Tasks;

using PelriRia.Rest.Internal.Catalog.Models;

using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest.Internal.Catalog
{
    /// <summary>
    /// Unlike the other request types, this class is public. Each method builds a path and passes
    /// it to GetAsync.
    /// </summary>
    public class CatalogRequest : PelriRiaRequest, ICatalogRequest
    {
        /// <summary>
        /// Hands the client factory and token to the base class, which creates the clients and
        /// sends the requests.
        /// </summary>
        public CatalogRequest(Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
        }

        #region Path
        /// <summary>
        /// The id is formatted as an int path segment, for example 42 gives
        /// "api/v1/catalog/path/42".
        /// </summary>
        public Task<UserPathOutput> GetUserPathAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var reqUri = "api/v1/catalog/path/{id}";
                // Replace swaps the literal "{id}" placeholder, so the placeholder text must match
                // the template exactly or the braces stay in the path.
                reqUri = reqUri.Replace("{id}", id.ToString());
                return GetAsync<UserPathOutput>(reqUri);
            }
        }

        /// <summary>
        /// The name goes into the path escaped as a single segment.
        /// </summary>
        public Task<UserPathOutput> GetUserPathAsync(string name)
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            var reqUri = "api/v1/catalog/path-by-name/{name}";
            // EscapeDataString turns "/" into "%2F" and a space into "%20", so "a/b c" becomes
            // "a%2Fb%20c" and stays a single segment; a null name throws ArgumentNullException
            // before any request is built.
            reqUri = reqUri.Replace("{name}", Uri.EscapeDataString(name));
            return GetAsync<UserPathOutput>(reqUri);
          }
        }

        #endregion

        #region Languages, Licenses, Countries
        /// <summary>
        /// Licenses, languages and countries each come from a fixed path with no parameters.
        /// </summary>
        public Task<IEnumerable<LicenseOutputModel>> GetAllLicensesAsync()
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            var reqUri = "api/v1/license/all";
            return GetAsync<IEnumerable<LicenseOutputModel>>(reqUri);
          }
        }

        public Task<IEnumerable<LanguageOutputModel>> GetAllLanguagesAsync()
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            var reqUri = "api/v1/language/all";
            return GetAsync<IEnumerable<LanguageOutputModel>>(reqUri);
          }
        }

        public Task<IEnumerable<CountryOutputModel>> GetAllCountriesAsync()
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            var reqUri = "api/v1/country/all";
            return GetAsync<IEnumerable<CountryOutputModel>>(reqUri);
          }
        }

        #endregion

        #region ClassificationType

        public Task<ClassificationTypeOutput> GetClassificationTypeByIdAsync(int id)
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            // The template and the Replace are chained in one expression, so id 7 gives
            // "api/v1/classification/classificationtype-by-id/7".
            var reqUri = "api/v1/classification/classificationtype-by-id/{id}".Replace("{id}", id.ToString());
            return GetAsync<ClassificationTypeOutput>(reqUri);
          }
        }

        public Task<ClassificationTypeOutput> GetClassificationTypeByNameAsync(string name)
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            // As with the path lookup by name, "Genre Type" is sent as "Genre%20Type".
            var reqUri = "api/v1/classification/classificationtype-by-name/{name}".Replace("{name}", Uri.EscapeDataString(name));
            return GetAsync<ClassificationTypeOutput>(reqUri);
          }
        }
        #endregion

        #region Tags
        /// <summary>
        /// Returns nested nodes. Each node lists all its ancestors in AllParentsIds.
        /// </summary>
        public Task<IEnumerable<ClassificationTreeOutputModel>> GetClassificationTreeAsync(int classificationType)
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            // The placeholder is named after the type id, but it is filled from the
            // classificationType argument, so 2 gives ".../classification-tree/2".
            var reqUri = "api/v1/classification/classification-tree/{classificationTypeId}".Replace("{classificationTypeId}", classificationType.ToString());
            return GetAsync<IEnumerable<ClassificationTreeOutputModel>>(reqUri);
          }
        }

        /// <summary>
        /// Returns the same classification as flat nodes that link to each other by id.
        /// </summary>
        public Task<IEnumerable<ClassificationFlatOutputModel>> GetClassificationFlatAsync(int classificationType)
        {
          using (var dclient = CreateClient()) {
            var client = dclient.Client;
            // This path takes the same type id as the tree request, so both calls for one id
            // describe the same classification in two shapes.
            var reqUri = "api/v1/classification/classification-flat/{classificationTypeId}".Replace("{classificationTypeId}", classificationType.ToString());
            return GetAsync<IEnumerable<ClassificationFlatOutputModel>>(reqUri);
          }
        }
        #endregion
    }
}
