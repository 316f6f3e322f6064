/*
 * Holds the last-readings list shown to the user, plus three status flags that raise
 * PropertyChanged when set. AddLastReadings merges new items without repeating a product Id and
 * keeps the list newest first, while RemoveLastReadings drops entries; both run under one lock.
 * Clear empties the list and resets the flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelriRia.MobileApp.Infrastructure.Collections;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.LastReadings.ViewModel.Concretes
{


    public class LastReadingsPresenter : ILastReadingsPresenter, INotifyPropertyChanged
    {

        /// <summary>
        /// The lock object is static, so additions and removals are serialised across every
        /// instance of this class, not just within one.
        /// </summary>
        private static readonly object locker = new object();
        private bool isInitialized;
        private bool hasNoReadings;
        private bool hasDownloadError;

        public LastReadingsPresenter()
        {
            LastReadings = new LockFreeObservableCollection<ProductListViewModel>();
        }

        public bool IsInitialized
        {
            get => isInitialized;

            // Each setter raises PropertyChanged even when the value is unchanged.
            set
            {
                isInitialized = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsInitialized)));
            }
        }

        public bool HasNoReadings
        {
            get => hasNoReadings;

            set
            {
                hasNoReadings = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasNoReadings)));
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

        public LockFreeObservableCollection<ProductListViewModel> LastReadings { get; private set; }

        public Action WhenNoReadings { get; set; }

        public Action OnDownloadError { get; set; }

        public void AddLastReadings(List<ProductListViewModel> models)
        {
            lock (locker)
            {
                // For example, if A (seen at 10:00) is listed and models holds B (11:00) and
                // another A, only B is new and the list becomes B, A. Duplicates within models
                // itself are not filtered against each other.
                var pids = LastReadings.Select(f => f.Product.Id).ToList();
                var items = models.Where(f => !pids.Contains(f.Product.Id)).ToList();
                var query = LastReadings.Concat(items).OrderByDescending(i => i.LastSeen).ToList();

                LastReadings.Reset(query);
                if (LastReadings.Count > 0)
                    HasNoReadings = false;
                // IsInitialized becomes true even when models adds nothing; HasNoReadings is only
                // ever cleared in this class, never set to true.
                IsInitialized = true;
            }
        }

        public void RemoveLastReadings(List<ProductListViewModel> models)
        {
            lock (locker)
            {
                var pids = LastReadings.Select(f => f.Product.Id).ToList();
                // Only entries whose product Id is already listed are considered. Each is passed
                // to Remove as the caller's object, so which entry is removed depends on how the
                // collection matches it.
                var items = models.Where(f => pids.Contains(f.Product.Id)).OrderByDescending(i => i.LastSeen);
                foreach (var item in items)
                {
                    LastReadings.Remove(item);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Clear does not take the lock; it resets IsInitialized, so the next AddLastReadings marks
        /// the list initialized again.
        /// </summary>
        public void Clear()
        {
            LastReadings.Clear();
            IsInitialized = false;
            HasDownloadError = false;
            HasNoReadings = false;
        }
    }
}
