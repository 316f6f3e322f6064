/*
 * Maps an account between its business model and its SQLite row field by field, in both
 * directions, by overriding the two abstract Convert methods that EntityConverterBase wraps.
 */
using PelriRia.MobileApp.Business.Accounts;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    internal class AccountConverter : EntityConverterBase<AccountEntity, CurrentAccountModel>
    {
        /// <summary>
        /// Builds a new row from the model; RowId is not set, so it stays 0 and the auto-increment
        /// key gives the row a fresh id when it is inserted.
        /// </summary>
        protected override AccountEntity Convert(CurrentAccountModel model)
        {
            return new AccountEntity
            {
                UserId = model.Id,
                ImageUrl = model.ImageUrl,
                Email = model.Email,
                Token = model.Token,
                TrackingId = model.TrackingId,
                UserName = model.UserName,
                IsSubscriber = model.IsSubscriber,
                Cobranding = model.Cobranding,
                AdditionnalRightExpiration = model.AdditionnalRightExpiration,
                AdditionnalRightRequired = model.AdditionnalRightRequired
            };
        }

        /// <summary>
        /// The reverse mapping: the row's UserId becomes the model's Id, and RowId is not copied
        /// into the model, so the model does not record which row it came from.
        /// </summary>
        protected override CurrentAccountModel Convert(AccountEntity entity)
        {
            return new CurrentAccountModel
            {
                Id = entity.UserId,
                ImageUrl = entity.ImageUrl,
                Email = entity.Email,
                Token = entity.Token,
                TrackingId = entity.TrackingId,
                UserName = entity.UserName,
                IsSubscriber = entity.IsSubscriber,
                Cobranding = entity.Cobranding,
                AdditionnalRightExpiration = entity.AdditionnalRightExpiration,
                AdditionnalRightRequired = entity.AdditionnalRightRequired
            };
        }
    }
}
