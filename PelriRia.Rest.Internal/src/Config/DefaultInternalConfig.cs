/*
 * Supplies the fallback IRestInternalConfig, which holds a base URL for each internal service and
 * tokens for some of them. RestInternalConfig installs an instance of this class as Current before
 * first use, so these values apply until a caller replaces them.
 */
namespace PelriRia.Rest.Internal.Config
{
  public class DefaultInternalConfig : IRestInternalConfig
  {
    /// <summary>
    /// All twelve base URLs get values here, while the six token properties stay null until a
    /// caller assigns them. Some defaults use http and others https, so a changed host must keep
    /// the scheme its service expects.
    /// </summary>
    public DefaultInternalConfig()
    {
      AffiliatesBaseUrl = "http://api-affiliates.pelriria.example";
      // This default is a bare single-label host with no domain, unlike the other base URLs.
      SuggestsBaseUrl = "http://suggest";
      AnalyticsBaseUrl = "http://api-analytics.pelriria.example";
      CmsBaseUrl = "http://api-cms.pelriria.example";
      UserIncomesBaseUrl = "http://api-user-incomes.pelriria.example";
      SubscriptionsBaseUrl = "http://api-subscriptions.pelriria.example";
      PlacesBaseUrl = "http://api.places.pelriria.example";
      ServicesBaseUrl = "http://services.pelriria.example";
      StreamingBaseUrl = "https://api-streaming.pelriria.example";
      MinifyBaseUrl = "https://t.pelriria.example";
      ReadiumBaseUrl = "https://api-streaming-readium.pelriria.example";
      DistributionBaseUrl = "http://api-distribution.pelriria.example";
    }

    public string AnalyticsBaseUrl { get; set; }
    public string AnalyticsToken { get; set; }
    public string SuggestsBaseUrl { get; set; }
    public string PlacesBaseUrl { get; set; }
    public string AffiliatesBaseUrl { get; set; }
    public string AffiliatesToken { get; set; }
    public string CmsBaseUrl { get; set; }
    public string CmsToken { get; set; }

    public string UserIncomesToken { get; set; }
    public string UserIncomesBaseUrl { get; set; }
    public string SubscriptionsToken { get; set; }
    public string SubscriptionsBaseUrl { get; set; }
    public string ServicesBaseUrl { get; set; }
    public string StreamingBaseUrl { get; set; }
    public string MinifyToken { get; set; }
    public string MinifyBaseUrl { get; set; }
    public string ReadiumBaseUrl { get; set; }
    public string DistributionBaseUrl { get; set; }
  }
}
