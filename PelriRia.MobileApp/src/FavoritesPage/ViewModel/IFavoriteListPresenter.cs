/*
 * Contract for a favorites presenter that raises property changes. It keeps favorites in a
 * LockFreeObservableCollection, holds initialized, empty and download-error flags, and exposes
 * callbacks for the empty and error cases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PelriRia.MobileApp.Infrastructure.Collections;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.FavoritesPage.ViewModel
{
    public interface IFavoriteListPresenter : INotifyPropertyChanged
    {
        bool IsInitialized { get; set; }
        bool HasNoFavorites { get; set; }
        bool HasDownloadError { get; set; }
        LockFreeObservableCollection<ProductListViewModel> Favorites { get; }

        Action WhenNoFavorites { get; set; }
        Action OnDownloadError { get; set; }

        void AddFavorites(List<ProductListViewModel> favorites);
        void Clear();
    }
}
