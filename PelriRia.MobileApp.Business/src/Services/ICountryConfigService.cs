/*
 * Exposes the country configuration, with a separate initialization step and an asynchronous
 * synchronization step.
 */
using System.Threading.Tasks;

namespace PelriRia.MobileApp.Business.Services
{
    public interface ICountryConfigService
    {
        CountryConfigModel CountryConfig { get; }

        Task Synchronize();

        void Initialize();
    }
}
