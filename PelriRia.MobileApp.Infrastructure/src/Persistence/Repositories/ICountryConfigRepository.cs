/*
 * Declares a disposable repository that maps country configuration models to entities and reads or
 * writes one configuration without taking any key.
 */
using System;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public interface ICountryConfigRepository : IModelStorage<CountryConfigModel, CountryConfigEntity>, IDisposable
    {
        CountryConfigModel GetCountryConfig();

        void SetCountryConfig(CountryConfigModel model);
    }
}
