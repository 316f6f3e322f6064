/*
 * Maps user settings between entity and model; the user id is the only value copied in either
 * direction.
 */
using PelriRia.MobileApp.Business.Settings;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
	class UserSettingConverter: EntityConverterBase<UserSettingEntity, UserSettingsModel>
	{
	    /// <summary>
	    /// Only UserId is stored; no other model values reach the entity.
	    /// </summary>
	    protected override UserSettingEntity Convert(UserSettingsModel model)
	    {
	        return new UserSettingEntity
	               {
	                   UserId = model.UserId
	               };
	    }

        /// <summary>
        /// Returns a model holding only the user id.
        /// </summary>
        protected override UserSettingsModel Convert(UserSettingEntity entity)
	    {
	        return new UserSettingsModel
	               {
	                   UserId = entity.UserId
	               };
	    }
    }
}
