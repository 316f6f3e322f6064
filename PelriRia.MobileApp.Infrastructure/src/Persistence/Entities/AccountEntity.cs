/*
 * SQLite.Net row shapes for account data: AccountEntity stores an account's profile, token,
 * tracking id, subscription and cobranding values, and ProductRightsEntity pairs a product and a
 * user with a Level.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class AccountEntity
    {
        /// <summary>
        /// RowId is assigned by SQLite on insert; the account's own identifier is kept separately
        /// in UserId.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int RowId { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public string Token { get; set; }

        public string ImageUrl { get; set; }

        public Guid TrackingId { get; set; }

        public bool IsSubscriber { get; set; }

        public string Cobranding { get; set; }

        public bool AdditionnalRightRequired { get; set; }

        public DateTime? AdditionnalRightExpiration { get; set; }
    }

    public class ProductRightsEntity
    {
        public int ProductId { get; set; }

        public int UserId { get; set; }

        public int Level { get; set; }
    }
}
