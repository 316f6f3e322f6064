/*
 * Declares one read of a suggestion's total performance by id and two posts that send suggestion
 * display and click statistics as model objects.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;
using PelriRia.Rest.Internal.Analytics.Models.v2;

namespace PelriRia.Rest.Internal.Analytics
{
	public interface ISuggestAnalyticsRequest : IPelriRiaRequest
	{
		Task<SuggestPerformanceStatModel> GetSuggestTotalStatsAsync( int id );
		Task PostProductSuggestClickStatsAsync( SuggestClickStatModel model );
		Task PostProductSuggestStatsAsync( SuggestStatModel model );
	}
}
