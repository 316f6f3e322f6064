/*
 * Declares CMS content reads: display zones by type, display infos per zone and language, SEO
 * landing pages and their catalog display by name, shelves, the FAQ, localized static pages,
 * partner welcome pages and editorial items by Guid and language.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Cms.Models.v1;

namespace PelriRia.Rest.Internal.Cms
{
	public interface ICmsRequest : IPelriRiaRequest
	{
		/// <summary>
		/// Returns IEnumerable&lt;object&gt; rather than a Task, so callers cannot await it and
		/// must enumerate the result directly.
		/// </summary>
		IEnumerable<object> RenderAsync( string name );

		Task<IEnumerable<DisplayZoneOutputModel>> GetDisplayZonesByTypeAsync(string type);

		Task<IEnumerable<DisplayInfoOutputModel>> GetDisplayInfosForZoneAsync( string name, int languageId );

		Task<SeoLandingPageOutputModel> GetSeoLandingPageByNameAsync(string name);
		Task<CatalogSeoLandingDisplayOutputModel> GetSeoLandingPageCatalogDisplayByNameAsync(string name);

		/// <summary>
		/// Get all display infos, that have to be visible for search engines, on list page.
		/// </summary>
		Task<IEnumerable<ShelfPushContentModel>> GetShelves( string name, int take = 20 );

		Task<IEnumerable<FaqOutputModel>> GetFaqAsync();

		Task<LocalizedStaticPageOutputModel> GetLocalizedStaticPageAsync(string name);
		Task<LocalizedStaticPageOutputModel> GetLocalizedStaticPageAsync(string name, int languageId);

		Task<WelcomePageOutputModel> GetWelcomePageByPartnerNameAsync(string partnerName);

		Task<EditoItemOutputModel> GetEditoItemByIdAsync(System.Guid id, int languageId);
	}
}
