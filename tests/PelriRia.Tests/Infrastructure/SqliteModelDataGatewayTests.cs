using System;
using System.IO;
using System.Linq;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging.Services.Concretes;
using PelriRia.MobileApp.EventSourcing.Persistence.Concretes;
using PelriRia.MobileApp.Infrastructure.Authentication;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using SQLite.Net;
using SQLite.Net.Platform.XamarinAndroid;
using Xunit;

namespace PelriRia.Tests.Infrastructure
{
    public class SqliteModelDataGatewayTests
    {
        private readonly string dbPath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "pelriria.db");

        private SqliteModelDataGateway Open() => new SqliteModelDataGateway(new SQLiteConnection(new SQLitePlatformAndroidN(), dbPath));

        private static AccountProvider Provider(SqliteModelDataGateway gateway) =>
            new AccountProvider(gateway.Accounts, null, null, new MessageSender(new EventsInMemoryStorageFactory()));

        [Fact]
        public void SignedInAccountIsReadBackAfterTheDatabaseIsReopened()
        {
            Provider(Open()).CurrentAccount = new CurrentAccountModel { Id = 12, Email = "reader@example.com", UserName = "reader", Token = "t0k", TrackingId = Guid.NewGuid() };

            var account = Provider(Open()).CurrentAccount;

            Assert.Equal(12, account.Id);
            Assert.Equal("reader@example.com", account.Email);
            Assert.Equal("t0k", account.Token);
        }

        [Fact]
        public void FavoriteIsListedForItsUserOnly()
        {
            var gateway = Open();
            gateway.Favorites.Update(new FavoriteModel
            {
                UserId = 1,
                FavoritedDate = DateTime.UtcNow,
                Product = new ProductModel { Id = 7, Title = "Free book", Extensions = new[] { "epub" }, Offers = new[] { new ProductOfferModel { Type = ProductOfferType.Free } } }
            });

            var mine = gateway.Favorites.Find(f => f.UserId == 1);
            Assert.Equal("Free book", mine.Single().Product.Title);
            Assert.Empty(gateway.Favorites.Find(f => f.UserId == 2));
        }

        [Fact]
        public void ShelfSavedAfterAFirstLookupIsFoundAndAnUpdatedProductKeepsItsNewTitle()
        {
            var products = Open().Products;
            var offers = new[] { new ProductOfferModel { Type = ProductOfferType.Free } };
            Assert.Empty(products.FindProductsFormShelfPushId(Guid.NewGuid()));

            var shelf = Guid.NewGuid();
            products.SaveShelpushContent(new[] { new ProductModel { Id = 3, Title = "Old title", Extensions = new[] { "epub" }, Offers = offers } }, shelf);
            Assert.Equal("Old title", products.FindProductsFormShelfPushId(shelf).Single().Title);

            products.Update(new ProductModel { Id = 3, Title = "New title", Extensions = new[] { "epub" }, Offers = offers });
            Assert.Equal("New title", products.GetProductModel(3).Title);
        }
    }
}
