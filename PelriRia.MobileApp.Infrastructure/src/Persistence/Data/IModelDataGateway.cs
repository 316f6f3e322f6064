/*
 * Gathers the app's repositories behind one object, so callers reach each store through a single
 * read-only property instead of separate dependencies. The stores include country config, app
 * rating, user settings, products, pushes, offlines, favorites, last readings, accounts,
 * editorial, rights and bookmarks.
 */
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data
{
    public interface IModelDataGateway
    {
        ICountryConfigRepository CountryConfigRepository { get; }
        IAppRatingStorage AppRating { get; }
        IAppRatingSettingStorage AppRatingSetting { get; }
        IUserSettingsRepository UserSettings { get; }

        IProductRepository Products { get; }

        IImagePushRepository ImagePushs { get; }

        IShelfPushRepository ShelfPushs { get; }

        IOfflineRepository Offlines { get; }

        IFavoriteRepository Favorites { get; }

        ILastReadingRepository LastReadings { get; }

        IAccountRepository Accounts { get; }


        IEditorialRepository EditorialRepository { get; }
        IProductRightsRepository RightsRepository { get; }

        IBookmarkRepository BookmarkRepository { get; }


    }
}
