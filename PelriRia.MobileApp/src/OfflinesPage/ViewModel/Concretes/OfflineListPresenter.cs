/*
 * Holds the state the offline list page binds to: an observable collection of product view models
 * plus three flags, each raising PropertyChanged whenever it is set. AddOfflines merges incoming
 * items into the collection under a lock and skips any whose product id is already present. It
 * keeps the whole list ordered newest offline first, while Clear empties it and sets every flag to
 * false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelriRia.MobileApp.Infrastructure.Collections;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.OfflinesPage.ViewModel.Concretes
{
    public class OfflineListPresenter : IOfflineListPresenter, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so all presenter instances share one lock.
        /// </summary>
        private static readonly object locker = new object();

        private bool isInitialized;

        private bool hasNoOfflines;

        private bool hasDownloadError;


        public event PropertyChangedEventHandler PropertyChanged;

        public OfflineListPresenter()
        {
            Offlines = new LockFreeObservableCollection<ProductListViewModel>();
        }

        public bool IsInitialized
        {
            get => isInitialized;
            set
            {
                isInitialized = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsInitialized)));
            }
        }

        public bool HasNoOfflines
        {
            get => hasNoOfflines;
            set
            {
                hasNoOfflines = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasNoOfflines)));
            }
        }

        public bool HasDownloadError
        {
            get => hasDownloadError;
            set
            {
                hasDownloadError = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasDownloadError)));
            }
        }

        public LockFreeObservableCollection<ProductListViewModel> Offlines { get; private set; }
        public Action WhenNoOfflines { get; set; }

        public Action OnDownloadError { get; set; }

        /// <summary>
        /// Example: existing ids 3 and 5 with incoming 5 and 7 adds only 7, and the existing entry
        /// for 5 is kept rather than replaced. Items with no offline date sort last.
        /// </summary>
        public void AddOfflines(List<ProductListViewModel> offlines)
        {
            lock (locker)
            {
                // Get and exclude existing offlines
                var pids = Offlines.Select(f => f.Product.Id).OrderBy(id => id).ToList();

                // Add new offlines
                var newOfflines = offlines.Where(f => !pids.Contains(f.Product.Id)).ToList();

                // Sort descending all offlines
                var sorted = Offlines.Concat(newOfflines).OrderByDescending(i => i.Offlined ?? DateTime.MinValue).ToList();

                Offlines.Reset(sorted);

                // HasNoOfflines is only cleared here, never set. IsInitialized becomes true even
                // when the merged list is empty.
                if(Offlines.Count > 0)
                 HasNoOfflines = false;

                IsInitialized = true;
            }
        }

        public void Clear()
        {
            Offlines.Clear();
            IsInitialized = false;
            HasDownloadError = false;
            HasNoOfflines = false;
        }
    }
}
