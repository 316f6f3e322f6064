/*
 * Combined product statistics: all aggregates or all totals for one product, and the v2 stats
 * model for one product or many ids at once. The batch form returns a dictionary keyed by int.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models;
using PelriRia.Rest.Internal.Analytics.Models.v1;
using PelriRia.Rest.Internal.Analytics.Models.v2;

namespace PelriRia.Rest.Internal.Analytics
{
    public interface IProductAnalyticsRequest : IPelriRiaRequest
    {
        Task<AggregateAllStat> GetAllAggregatesStatAsync(int id);
        Task<ProductAllTotalStat> GetAllTotalStatAsync(int id);

        Task<ProductStatsModel> GetProductStatsV2Async(int id);
        Task<Dictionary<int, ProductStatsModel>> GetProductStatsV2Async(IEnumerable<int> ids);
    }
}
