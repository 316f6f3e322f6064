/*
 * Contract for the home page presenter. It raises property changes and exposes image pushes, shelf
 * pushes, editorials and home items as LockFreeObservableCollections, plus an initialized flag, a
 * download-error flag and an error callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Infrastructure.Collections;

namespace PelriRia.MobileApp.HomePage.ViewModel
{
    public interface IHomePresenter : INotifyPropertyChanged
    {
        bool IsInitialized { get; set; }
        bool HasDownloadError { get; set; }

        LockFreeObservableCollection<ImagePushContentModel> ImagePushs { get; }
        LockFreeObservableCollection<ShelfPushContentModel> ShelfPushs { get; }
        LockFreeObservableCollection<EditorialModel> Editorials { get; }
        LockFreeObservableCollection<HomeItemContentModel> HomeItems { get; }
        Action OnDownloadError { get; set; }

        /// <summary>
        /// Takes image pushes, shelf pushes and editorials together in one call; HomeItems has no
        /// matching parameter.
        /// </summary>
        void SetModels(List<ImagePushContentModel> imagePushs, List<ShelfPushContentModel> shelfPushs, List<EditorialModel> editorials);
        void Clear();
    }
}
