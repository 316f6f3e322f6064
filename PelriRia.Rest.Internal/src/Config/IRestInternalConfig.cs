/*
 * Holds string settings with get and set: twelve base URLs, one per internal service, and six
 * tokens, for analytics, affiliates, CMS, user incomes, subscriptions and minify.
 */
namespace PelriRia.Rest.Internal.Config
{
	/// <summary>
	/// Unlike the request interfaces in this document, it does not extend IPelriRiaRequest.
	/// </summary>
	public interface IRestInternalConfig
	{
		string AnalyticsBaseUrl { get; set; }
		string AnalyticsToken { get; set; }

		string SuggestsBaseUrl { get; set; }

		string AffiliatesBaseUrl { get; set; }
		string AffiliatesToken { get; set; }

		string CmsBaseUrl { get; set; }
		string CmsToken { get; set; }

		string UserIncomesToken { get; set; }
		string UserIncomesBaseUrl { get; set; }

		string SubscriptionsToken { get; set; }
		string SubscriptionsBaseUrl { get; set; }

		string StreamingBaseUrl { get; set; }

		string PlacesBaseUrl { get; set; }

		string ServicesBaseUrl { get; set; }

		string MinifyToken { get; set; }
		string MinifyBaseUrl { get; set; }

		string ReadiumBaseUrl { get; set; }

		string DistributionBaseUrl { get; set; }
	}
}
