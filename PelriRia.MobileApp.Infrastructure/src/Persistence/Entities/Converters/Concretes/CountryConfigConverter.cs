/*
 * Converts country configuration between model and SQLite row; the nested register popup object
 * has no columns of its own, so it is stored as JSON text through Newtonsoft.Json and rebuilt when
 * read.
 */
using Newtonsoft.Json;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    internal class CountryConfigConverter : EntityConverterBase<CountryConfigEntity, CountryConfigModel>
    {
        /// <summary>
        /// A null RegisterPopup is stored as a null column instead of being serialised; Id stays 0
        /// so the auto-increment key is assigned on insert.
        /// </summary>
        protected override CountryConfigEntity Convert(CountryConfigModel model)
        {
            return new CountryConfigEntity
            {
                DefaultCobranding = model.DefaultCobranding,
                FacebookAllowed = model.FacebookAllowed,
                InAppPurchaseAllowed = model.InAppPurchaseAllowed,
                RegisterAllowed = model.RegisterAllowed,
                UpdateDate = model.UpdateDate,
                RegisterPopupConfig = model.RegisterPopup != null ? JsonConvert.SerializeObject(model.RegisterPopup) : null
            };
        }

        /// <summary>
        /// Only non-null column text is parsed back into a CountryConfigPopupModel; a null column
        /// gives a null popup, mirroring the write side.
        /// </summary>
        protected override CountryConfigModel Convert(CountryConfigEntity entity)
        {
            return new CountryConfigModel
            {
                DefaultCobranding = entity.DefaultCobranding,
                FacebookAllowed = entity.FacebookAllowed,
                InAppPurchaseAllowed = entity.InAppPurchaseAllowed,
                RegisterAllowed = entity.RegisterAllowed,
                UpdateDate = entity.UpdateDate,
                RegisterPopup = entity.RegisterPopupConfig != null
                        ? JsonConvert.DeserializeObject<CountryConfigPopupModel>(entity.RegisterPopupConfig)
                        : null
            };
        }
    }
}
