/*
 * Looks up the app rating stored for an account. Conversion between the rating entity and its
 * model comes from the converter supplied here, and storage is handled by the generic repository
 * base.
 */
using System;
using System.Linq;
using PelriRia.MobileApp.Business.Models;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public class AppRatingStorage : DefaultRepository<AppRatingModel, AppRatingEntity>, IAppRatingStorage
    {
        public AppRatingStorage(IEntitiesStorage storage) : base(storage)
        {
        }

        public override IEntityConverter<AppRatingEntity, AppRatingModel> Converter
        {
            get => new AppRatingConverter();
        }

        public AppRatingModel GetAppRatingModel(int accountId)
        {
            // Returns null when no row matches the account. If several rows share the account, the
            // one returned is whichever the storage yields first.
            var appRating = Find(b => b.AccountId == accountId).FirstOrDefault();

            return appRating;
        }

    }
}
