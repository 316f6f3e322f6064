/*
 * Builds the repositories for the app's persisted data on one SQLite connection and exposes them
 * through read-only properties. The constructor wraps the connection in a single
 * SqliteEntitiesStorage and passes that same object to each repository, so they all read and write
 * through one connection. The offline, favorite and last-reading repositories also receive the
 * product repository, so it must exist before they are built. Each property returns the instance
 * made in the constructor, so every caller of one gateway shares the same repositories.
 */
using SQLite.Net;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes
{
	public class SqliteModelDataGateway : IModelDataGateway
	{
		private readonly IAppRatingStorage appRatingStorage;
		private readonly IAppRatingSettingStorage appRatingSettingStorage;
		private readonly IUserSettingsRepository userSettingsStorage;
		private readonly IProductRepository products;
		private readonly IImagePushRepository imagePushs;
		private readonly IShelfPushRepository shelfPushs;
		private readonly IOfflineRepository offlines;
		private readonly IFavoriteRepository favorites;
		private readonly ILastReadingRepository lastReadings;
		private readonly IAccountRepository accounts;
		private readonly IEditorialRepository editorialRepository;
		private readonly IProductRightsRepository rightsRepository;
		private readonly ICountryConfigRepository countryConfigRepository;
		private readonly IBookmarkRepository bookmarkRepository;
		private readonly IProductPasswordRepository _productPasswordRepository;

				/// <summary>
				/// The caller owns the connection; the gateway only keeps it inside the shared
				/// storage wrapper.
				/// </summary>
				public SqliteModelDataGateway(SQLiteConnection db)
		{
			// One storage object for all repositories, so their operations all reach the same
			// database connection.
			var storage = new SqliteEntitiesStorage(db);
			appRatingStorage = new AppRatingStorage(storage);
			appRatingSettingStorage = new AppRatingSettingStorage(storage);
			userSettingsStorage = new UserSettingsStorage(storage);
			products = new ProductRepository(storage);
			imagePushs = new ImagePushRepository(storage);
			shelfPushs = new ShelfPushRepository(storage);
			editorialRepository = new EditorialRepository(storage);
			// Must stay after the product repository is assigned, since passing it earlier would
			// hand these three repositories a null reference.
			offlines = new OfflineStorage(storage, products);
			favorites = new FavoriteStorage(storage, products);
			lastReadings = new LastReadingStorage(storage, products);
			accounts = new AccountStorage(storage);
			rightsRepository = new ProductRightsRepository(storage);
			countryConfigRepository = new CountryConfigRepository(storage);
			bookmarkRepository = new BookmarkRepository(storage);
			_productPasswordRepository = new ProductPasswordRepository(storage);
		}

		public ICountryConfigRepository CountryConfigRepository {
			get { return countryConfigRepository; }
		}

		public IEditorialRepository EditorialRepository {
			get { return editorialRepository; }
		}

		public IAppRatingSettingStorage AppRatingSetting { get { return appRatingSettingStorage; } }

		public IAppRatingStorage AppRating { get { return appRatingStorage; } }

        public IUserSettingsRepository UserSettings { get { return userSettingsStorage; } }

		public IProductRepository Products { get { return products; } }

		public IImagePushRepository ImagePushs { get { return imagePushs; } }

		public IShelfPushRepository ShelfPushs { get { return shelfPushs; } }

		public IOfflineRepository Offlines { get { return offlines; } }

		public IFavoriteRepository Favorites { get { return favorites; } }

		public ILastReadingRepository LastReadings { get { return lastReadings; } }

		public IAccountRepository Accounts { get { return accounts; } }

		public IProductRightsRepository RightsRepository { get { return rightsRepository; } }

		public IBookmarkRepository BookmarkRepository { get { return bookmarkRepository; } }
	}

}
