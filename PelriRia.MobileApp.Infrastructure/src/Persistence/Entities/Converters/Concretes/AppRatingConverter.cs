/*
 * Copies app-rating counters and dates between AppRatingModel and AppRatingEntity, property for
 * property, as the two protected Convert overloads that EntityConverterBase calls.
 */
using PelriRia.MobileApp.Business.Models;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    internal class AppRatingConverter: EntityConverterBase<AppRatingEntity, AppRatingModel>
    {
        /// <summary>
        /// AccountId is copied across, and because it is the entity's non-auto-increment primary
        /// key, the value in the model fixes which row key the entity carries.
        /// </summary>
        protected override AppRatingEntity Convert(AppRatingModel model)
        {
            return new AppRatingEntity
            {
                AccountId = model.AccountId,
                FirstActionDoneDate = model.FirstActionDoneDate,
                LastActionDoneDate = model.LastActionDoneDate,
                ActionDoneNumber = model.ActionDoneNumber,
                ShouldNotAskAgain = model.ShouldNotAskAgain,
                ShouldAskLaterAgainDate = model.ShouldAskLaterAgainDate,
                ShouldNeverAskAgainDate = model.ShouldNeverAskAgainDate
            };
        }

        /// <summary>
        /// The same seven properties in the other direction; a null entity never reaches this
        /// method, because the public base overload returns default first.
        /// </summary>
        protected override AppRatingModel Convert(AppRatingEntity entity)
        {
            return new AppRatingModel
            {
                AccountId = entity.AccountId,
                FirstActionDoneDate = entity.FirstActionDoneDate,
                LastActionDoneDate = entity.LastActionDoneDate,
                ActionDoneNumber = entity.ActionDoneNumber,
                ShouldNotAskAgain = entity.ShouldNotAskAgain,
                ShouldAskLaterAgainDate = entity.ShouldAskLaterAgainDate,
                ShouldNeverAskAgainDate = entity.ShouldNeverAskAgainDate
            };
        }
    }
}
