/*
 * Declares a disposable repository for user settings models over the generic model-entity storage,
 * adding a parameterless read of the current settings.
 */
using System;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Business.Settings;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public interface IUserSettingsRepository : IModelStorage<UserSettingsModel, UserSettingEntity>, IDisposable
    {
        UserSettingsModel GetCurrentSettings();
    }
}
