/*
 * Declares one call that returns a configuration as a raw string, chosen by a config type name.
 */
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Distribution
{
    public interface IDistributionRequest : IPelriRiaRequest
    {
        Task<string> GetConfigAsync(string configType);
    }
}
