/*
 * Declares catalog lookups. User paths and classification types each have an int-id overload and a
 * string-name overload. Licenses, languages and countries are returned as full lists with no
 * argument. Classification data for an int classification type comes either as a tree or as a flat
 * list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Catalog.Models;

namespace PelriRia.Rest.Internal.Catalog
{
	public interface ICatalogRequest : IPelriRiaRequest
	{
		Task<UserPathOutput> GetUserPathAsync( int id );
		Task<UserPathOutput> GetUserPathAsync( string name );
		Task<IEnumerable<LicenseOutputModel>> GetAllLicensesAsync();
		Task<IEnumerable<LanguageOutputModel>> GetAllLanguagesAsync();
		Task<IEnumerable<CountryOutputModel>> GetAllCountriesAsync();
		Task<ClassificationTypeOutput> GetClassificationTypeByIdAsync( int id );
		Task<ClassificationTypeOutput> GetClassificationTypeByNameAsync( string name );
		Task<IEnumerable<ClassificationTreeOutputModel>> GetClassificationTreeAsync( int classificationType );
		Task<IEnumerable<ClassificationFlatOutputModel>> GetClassificationFlatAsync( int classificationType );
	}
}
