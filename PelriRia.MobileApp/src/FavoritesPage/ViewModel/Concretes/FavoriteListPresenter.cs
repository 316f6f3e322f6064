/*
 * Holds the favourites list shown on the page and the flags the view binds to, raising
 * PropertyChanged on every set of a flag, even when the value is unchanged. Handlers merge data in
 * through AddFavorites, and Clear resets the list and all flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using PelriRia.MobileApp.Infrastructure.Collections;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.FavoritesPage.ViewModel.Concretes
{
    public class FavoriteListPresenter : IFavoriteListPresenter, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so AddFavorites calls are serialised across every presenter instance, not only
        /// within one.
        /// </summary>
        private static readonly object locker = new object();
        private bool isInitialized;
        private bool hasNoFavorites;
        private bool hasDownloadError;

        public event PropertyChangedEventHandler PropertyChanged;

        public FavoriteListPresenter()
        {
            Favorites = new LockFreeObservableCollection<ProductListViewModel>();
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
            set
            {
                isInitialized = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsInitialized"));
            }
        }

        public bool HasNoFavorites
        {
            get { return hasNoFavorites; }
            set
            {
                hasNoFavorites = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("HasNoFavorites"));
            }
        }

        public bool HasDownloadError
        {
            get { return hasDownloadError; }
            set
            {
                hasDownloadError = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("HasDownloadError"));
            }
        }

        public LockFreeObservableCollection<ProductListViewModel> Favorites { get; private set; }
        public Action WhenNoFavorites { get; set; }
        public Action OnDownloadError { get; set; }

        public void AddFavorites(List<ProductListViewModel> favorites)
        {
            lock (locker)
            {
                // Deduplication is by product id against the current list; existing entries win,
                // so a later add cannot change their date or progress.
                var currentIds = Favorites.Select(f => f.Product.Id).OrderBy(id => id).ToList();
                var toAdd = favorites.Where(f => currentIds.Contains(f.Product.Id) == false).ToList();
                // The combined list is re-sorted newest first, with undated items last as
                // DateTime.MinValue, and passed to Reset to replace the collection's contents.
                var result = Favorites.Concat(toAdd).OrderByDescending(i => i.Favorited ?? DateTime.MinValue).ToList();

                Favorites.Reset(result);

                // HasNoFavorites is only cleared here, never set; IsInitialized becomes true even
                // when the merge leaves the list empty.
                if (Favorites.Count > 0)
                    HasNoFavorites = false;

                IsInitialized = true;
            }
        }

        /// <summary>
        /// Returns the presenter to its constructed state: an empty list and all three flags false.
        /// </summary>
        public void Clear()
        {
            Favorites.Clear();
            IsInitialized = false;
            HasDownloadError = false;
            HasNoFavorites = false;
        }
    }
}
