/*
 * Models for the home page. HomePageContentModel groups image pushes, product shelves and
 * editorials, and adds an emptiness test and content-based equality. Shelves compare equal on id,
 * title, total count and their products regardless of product order. ShelfContentModel holds the
 * REST products of a shelf.
 */
using System;
using PelriRia.MobileApp.Business.Products;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace PelriRia.MobileApp.Business.Cms
{
    public class HomePageContentModel
    {
        public ObservableCollection<ImagePushContentModel> ImagePushs { get; set; }
        public ObservableCollection<ShelfPushContentModel> ShelfPushs { get; set; }
        public ObservableCollection<EditorialModel> Editorials { get; set; }

        /// <summary>
        /// With checkImagePushs true, the page is empty if either image pushes or shelves are null
        /// or empty; with false, only shelves count. In both modes, any shelf without products
        /// makes the page empty. Example: no image pushes and one shelf of three products gives
        /// IsEmpty() true but IsEmpty(false) false.
        /// </summary>
        public bool IsEmpty(bool checkImagePushs = true) => (checkImagePushs ? (ImagePushs == null || ShelfPushs == null || !ImagePushs.Any() || !ShelfPushs.Any()) : (ShelfPushs == null || !ShelfPushs.Any())) || ShelfPushs.Any(s => !s.Products.Any());

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;

            HomePageContentModel model = (HomePageContentModel)obj;
            // Both sides must agree on which of the two collections are null before their contents
            // are compared. Editorials take no part in equality.
            if (ImagePushs == null != (model.ImagePushs == null))
                return false;

            if (ShelfPushs == null != (model.ShelfPushs == null))
                return false;

            // Image pushes match pairwise, in order, on their three fields; shelves match in order
            // through ShelfPushContentModel.Equals.
            return (ImagePushs == null || (ImagePushs.Count == model.ImagePushs.Count && ImagePushs.Zip(model.ImagePushs, (a, b) => a.Title == b.Title && a.ImageUrl == b.ImageUrl && a.SelectionPageName == b.SelectionPageName).All(x => x))) && (ShelfPushs == null || ShelfPushs.SequenceEqual(model.ShelfPushs));
        }
    }

    public class HomeItemContentModel
    {
        public int Order { get; set; }
    }

    public class ImagePushContentModel
    {
        public string Title { get; set; }
        public string ImageUrl { get; set; }
        public string SelectionPageName { get; set; }
    }

    public class ShelfPushContentModel : HomeItemContentModel
    {
        public ShelfPushContentModel()
        {
            Products = new List<ProductModel>();
        }
        public Guid Id { get; set; }
        public string SelectionUrl { get; set; }
        public string Title { get; set; }
        public IList<ProductModel> Products { get; set; }
        public int TotalCount { get; set; }


        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj.GetType() != typeof(ShelfPushContentModel))
                return false;

            ShelfPushContentModel model = (ShelfPushContentModel)obj;
            // SelectionUrl and Order are ignored. Products are sorted by Id on both sides, so ids
            // [2,1] equal [1,2].
            return Id == model.Id && Title == model.Title && TotalCount == model.TotalCount && Products.OrderBy(p => p.Id).SequenceEqual(model.Products.OrderBy(p => p.Id));
        }

        public override int GetHashCode()
        {
            // Combines the products' hashes regardless of order, as Equals compares the contents.
            return Id.GetHashCode() ^ (Title != null ? Title.GetHashCode() : 0) ^ (Products != null ? Products.Aggregate(0, (h, p) => h ^ (p?.GetHashCode() ?? 0)) : 0) ^ TotalCount.GetHashCode();
        }
    }

    class ShelfContentModel
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public int TotalCount { get; set; }
        public int Order { get; set; }
        public List<Rest.MobileApp.Models.ProductModel> Products { get; set; }

    }
}
