/*
 * Storage for the rating popin settings. It stores the REST model type directly through an alias
 * and adds a getter and setter for the settings model on top of the generic model store.
 */
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using RatingPopinSettingsModel = PelriRia.Rest.MobileApp.Models.RatingPopinSettingsModel;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public interface IAppRatingSettingStorage : IModelStorage<RatingPopinSettingsModel, RatingPopinSettingsEntity>
    {
       RatingPopinSettingsModel GetAppRatingSettingModel();
       void SetAppRatingSettingModel(RatingPopinSettingsModel settings);
    }
}
