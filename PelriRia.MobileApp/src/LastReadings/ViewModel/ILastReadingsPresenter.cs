/*
 * Contract for the last-readings presenter. It raises property changes, keeps readings in a
 * LockFreeObservableCollection, holds initialized, empty and download-error flags with their
 * callbacks, and supports clearing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PelriRia.MobileApp.Infrastructure.Collections;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.LastReadings.ViewModel
{
    public interface ILastReadingsPresenter : INotifyPropertyChanged
    {
        bool IsInitialized { get; set; }
        bool HasNoReadings { get; set; }
        bool HasDownloadError { get; set; }

        LockFreeObservableCollection<ProductListViewModel> LastReadings { get; }
        Action WhenNoReadings { get; set; }
        Action OnDownloadError { get; set; }

        void AddLastReadings(List<ProductListViewModel> models);
        /// <summary>
        /// Unlike the favorites and offlines presenters, this one can remove entries as well as add
        /// them.
        /// </summary>
        void RemoveLastReadings(List<ProductListViewModel> models);

        void Clear();
    }
}
