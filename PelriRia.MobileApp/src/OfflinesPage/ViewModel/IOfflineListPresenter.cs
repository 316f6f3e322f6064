/*
 * Contract for the offline books presenter. It raises property changes, holds offlines in a
 * LockFreeObservableCollection, keeps initialized, empty and download-error flags, and exposes
 * callbacks for the empty and error cases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PelriRia.MobileApp.Infrastructure.Collections;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.OfflinesPage.ViewModel
{
    public interface IOfflineListPresenter : INotifyPropertyChanged
    {
        bool IsInitialized { get; set; }
        bool HasNoOfflines { get; set; }
        bool HasDownloadError { get; set; }

        LockFreeObservableCollection<ProductListViewModel> Offlines { get; }

        Action WhenNoOfflines { get; set; }
        Action OnDownloadError { get; set; }

        void AddOfflines(List<ProductListViewModel> offlines);
        void Clear();
    }
}
