/*
 * App rating storage on the generic model store, adding a lookup of the rating model for one
 * account id.
 */
using PelriRia.MobileApp.Business.Models;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public interface IAppRatingStorage : IModelStorage<AppRatingModel, AppRatingEntity>
    {
        AppRatingModel GetAppRatingModel(int accountId);
    }

}
