/*
 * Groups the home, offline, favorites and last-readings presenters behind one IAppViewModels
 * object. Each presenter is injected once in the constructor and returned unchanged by its
 * property, so every caller gets the same instance for the lifetime of this object.
 */
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.OfflinesPage.ViewModel;

namespace PelriRia.MobileApp.Common.Concretes
{
    public class AppViewModels : IAppViewModels
    {
        /// <summary>
        /// The fields are readonly and the properties have no setters, so a presenter cannot be
        /// swapped after construction; no null check is made.
        /// </summary>
        private readonly IHomePresenter home;
        private readonly IOfflineListPresenter offlines;
        private readonly IFavoriteListPresenter favorites;
        private readonly ILastReadingsPresenter lastReadings;

        public AppViewModels(IHomePresenter home, IOfflineListPresenter offlines, IFavoriteListPresenter favorites, ILastReadingsPresenter lastReadings)
        {
            this.home = home;
            this.offlines = offlines;
            this.favorites = favorites;
            this.lastReadings = lastReadings;
        }

        public IHomePresenter Home
        {
            get
            {
                return home;
            }
        }

        public IOfflineListPresenter Offlines
        {
            get
            {
                return offlines;
            }
        }

        public IFavoriteListPresenter Favorites
        {
            get
            {
                return favorites;
            }
        }

        public ILastReadingsPresenter LastReadings
        {
            get
            {
                return lastReadings;
            }
        }
    }
}
