/*
 * Stores the rating popin settings as a single record in the entity store. Reading returns the
 * first stored record as a model, or null if none exists. Writing converts the model and, when a
 * row is already there, gives it that row's Id and updates it; otherwise it inserts a new row.
 */
using System;
using System.Linq;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public class AppRatingSettingStorage : DefaultRepository<RatingPopinSettingsModel, RatingPopinSettingsEntity>, IAppRatingSettingStorage
    {
        public AppRatingSettingStorage(IEntitiesStorage storage) : base(storage)
        {
        }

        public override IEntityConverter<RatingPopinSettingsEntity, RatingPopinSettingsModel> Converter
        {
            // Each read of this property creates a new converter.
            get => new AppRatingSettingConverter();
        }

        public RatingPopinSettingsModel GetAppRatingSettingModel()
        {
            var appRatingSetting = All().FirstOrDefault();

            return appRatingSetting;
        }

        public void SetAppRatingSettingModel(RatingPopinSettingsModel settings)
        {
            // Read as an entity rather than a model so the stored Id is available.
            var currentAppRatingSetting = All<RatingPopinSettingsEntity>().FirstOrDefault();
            var appRatingSetting = Converter.Convert(settings);
            if (currentAppRatingSetting != null)
            {
                // Reusing the stored Id makes the update replace the existing row instead of
                // missing it.
                appRatingSetting.Id = currentAppRatingSetting.Id;
                Update<RatingPopinSettingsEntity>(appRatingSetting);
            }
            else
                Insert(settings);
        }

    }
}
