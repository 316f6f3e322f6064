/*
 * Groups the home, offlines, favorites and last-readings presenters behind one interface, each
 * exposed as a read-only property.
 */
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.OfflinesPage.ViewModel;

namespace PelriRia.MobileApp.Common
{
    public interface IAppViewModels
    {
        IHomePresenter Home { get; }
        IOfflineListPresenter Offlines { get; }
        IFavoriteListPresenter Favorites { get; }
        ILastReadingsPresenter LastReadings { get; }
    }
}
