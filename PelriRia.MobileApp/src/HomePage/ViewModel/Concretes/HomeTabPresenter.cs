/*
 * Holds the home tab state as observable collections and change-notifying flags. SetModels
 * replaces all four collections and raises notifications only when the incoming image pushes or
 * shelf pushes differ from the current ones. HomeItems merges shelf pushes and editorials, sorted
 * by Order. A static lock serializes SetModels across every presenter instance, and Clear returns
 * the presenter to its uninitialized state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Infrastructure.Collections;

namespace PelriRia.MobileApp.HomePage.ViewModel.Concretes
{
    public class HomeTabPresenter : IHomePresenter, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so it is shared by every presenter instance.
        /// </summary>
        static readonly object locker = new object();
        bool isInitialized;
        bool hasDownloadError;

        public event PropertyChangedEventHandler PropertyChanged;

        public HomeTabPresenter()
        {
            ImagePushs = new LockFreeObservableCollection<ImagePushContentModel>();
            ShelfPushs = new LockFreeObservableCollection<ShelfPushContentModel>();
            Editorials = new LockFreeObservableCollection<EditorialModel>();
            HomeItems = new LockFreeObservableCollection<HomeItemContentModel>();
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

        public bool HasDownloadError
        {
            get { return hasDownloadError; }
            set
            {
                hasDownloadError = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("HasDownloadError"));
            }
        }

        public LockFreeObservableCollection<ImagePushContentModel> ImagePushs { get; private set; }
        public LockFreeObservableCollection<ShelfPushContentModel> ShelfPushs { get; private set; }
        public LockFreeObservableCollection<EditorialModel> Editorials { get; private set; }
        public LockFreeObservableCollection<HomeItemContentModel> HomeItems { get; private set; }
        public Action OnDownloadError { get; set; }

        public void SetModels(List<ImagePushContentModel> imagePushs, List<ShelfPushContentModel> shelfPushs, List<EditorialModel> editorials)
        {
            lock (locker)
            {
                // Only image pushes and shelf pushes are compared, so a change to editorials alone
                // leaves all collections as they are. The shelf comparison is skipped when the
                // image pushes already differ.
                if (MustUpdateImagePushs(imagePushs) || MustUpdateShelfPushs(shelfPushs))
                {
                    ImagePushs.Reset(imagePushs);
                    Editorials.Reset(editorials);
                    ShelfPushs.Reset(shelfPushs);
                    // HomeItems is built from the incoming lists, not from the collections reset
                    // just above.
                    HomeItems.Reset(GetOrderedHomeItems(shelfPushs, editorials));
                    IsInitialized = true;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged.Invoke(this, new PropertyChangedEventArgs("HomeItems"));
                        PropertyChanged.Invoke(this, new PropertyChangedEventArgs("model"));
                    }

                }
            }
        }

        /// <summary>
        /// After Clear, the collections are empty, so the next SetModels with any non-empty image
        /// push list differs from them and repopulates everything.
        /// </summary>
        public void Clear()
        {
            HomeItems.Clear();
            ShelfPushs.Clear();
            ImagePushs.Clear();
            Editorials.Clear();
            IsInitialized = false;
            HasDownloadError = false;
        }

        /// <summary>
        /// Shelf pushes and editorials are merged as HomeItemContentModel and sorted by Order. For
        /// example, an editorial with Order 1 comes before a shelf push with Order 2. OrderBy is
        /// stable, so on equal Order the shelf pushes stay first.
        /// </summary>
        IEnumerable<HomeItemContentModel> GetOrderedHomeItems(List<ShelfPushContentModel> shelfPushs, List<EditorialModel> editorials)
        {
            var list = new List<HomeItemContentModel>();
            list = list.Concat(shelfPushs).Concat(editorials).OrderBy(item => item.Order).ToList();
            return list;
        }

        /// <summary>
        /// Each shelf push is projected to its Id, its Title and its products, reduced to Id,
        /// ImageUrl and Title and sorted by Title. Both sides are then sorted by Title before
        /// SequenceEqual, so the incoming list order alone is not compared. With both sides empty,
        /// the result is false.
        /// </summary>
        bool MustUpdateShelfPushs(IEnumerable<ShelfPushContentModel> models)
        {
            var shelfpushsOrdered =
                ShelfPushs.Select(s =>
                    new
                    {
                        s.Id,
                        s.Title,
                        Products = s.Products.Select(p => new { p.Id, ImageUrl = p.ImageUrl, p.Title }).OrderBy(p => p.Title)
                    })
                .OrderBy(s => s.Title)
                .ToList();
            var modelsOrdered = models.Select(s => new
            {
                s.Id,
                s.Title,
                Products = s.Products.Select(p => new { p.Id, ImageUrl = p.ImageUrl, p.Title }).OrderBy(p => p.Title)
            })
                .OrderBy(s => s.Title)
                .ToList();

            var identical = shelfpushsOrdered.SequenceEqual(modelsOrdered);
            return !identical;
        }

        /// <summary>
        /// Both lists are sorted by Title and then compared element by element with the element
        /// type's default equality. For example, two empty lists give false, which means no update.
        /// </summary>
        bool MustUpdateImagePushs(IEnumerable<ImagePushContentModel> models)
        {
            var imagepushsOrdered = ImagePushs.OrderBy(i => i.Title).ToList();
            var modelsOrdered = models.OrderBy(i => i.Title).ToList();


            var identical = imagepushsOrdered.SequenceEqual(modelsOrdered);
            return !identical;
        }
    }
}
