/*
 * Keeps one country configuration in storage and treats the first stored row as the current one.
 * GetCountryConfig reads that row through the base All(). SetCountryConfig overwrites it, or
 * inserts a first row when the table is empty.
 */
using System;
using System.Linq;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class CountryConfigRepository : DefaultRepository<CountryConfigModel, CountryConfigEntity>, ICountryConfigRepository
    {
        public CountryConfigRepository(IEntitiesStorage storage) : base(storage)
        {
        }

        public override IEntityConverter<CountryConfigEntity, CountryConfigModel> Converter => new CountryConfigConverter();

        public CountryConfigModel GetCountryConfig()
        {
            var model = All().FirstOrDefault();
            return model;
        }

        public void SetCountryConfig(CountryConfigModel model)
        {
            var entity = All<CountryConfigEntity>().FirstOrDefault();
            var request = Converter.Convert(model);
            // Stamps the local time on every save, replacing any date the converter set.
            request.UpdateDate = DateTime.Now;
            if (entity != null)
            {
                // Reusing the existing Id makes Update replace that row rather than add a second
                // one.
                request.Id = entity.Id;
                Update(request);
            }
            else Insert(request);
        }
    }
}
