/*
 * Maps the rating-popin settings model from the REST models namespace to its SQLite row and back,
 * copying the same six settings each way.
 */
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    internal class AppRatingSettingConverter : EntityConverterBase<RatingPopinSettingsEntity, RatingPopinSettingsModel>
    {
        /// <summary>
        /// Id is left at 0, so the table's auto-increment key is assigned when the row is inserted.
        /// </summary>
        protected override RatingPopinSettingsEntity Convert(RatingPopinSettingsModel model)
        {
            return new RatingPopinSettingsEntity
            {
                Enable = model.Enable,
                MinNumberAction = model.MinNumberAction,
                MinTimeBetweenShow = model.MinTimeBetweenShow,
                LaterNumberAction = model.LaterNumberAction,
                NeverShowAgain = model.NeverShowAgain,
                TimeLater = model.TimeLater
            };
        }

        /// <summary>
        /// The row's Id is not copied back, so a model read from storage cannot tell which row it
        /// came from.
        /// </summary>
        protected override RatingPopinSettingsModel Convert(RatingPopinSettingsEntity entity)
        {
            return new RatingPopinSettingsModel
            {
                Enable = entity.Enable,
                MinNumberAction = entity.MinNumberAction,
                MinTimeBetweenShow = entity.MinTimeBetweenShow,
                LaterNumberAction = entity.LaterNumberAction,
                NeverShowAgain = entity.NeverShowAgain,
                TimeLater = entity.TimeLater
            };
        }
    }
}
