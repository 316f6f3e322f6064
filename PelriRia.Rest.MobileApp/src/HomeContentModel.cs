/*
 * Gathers the home screen content returned by GetHomeAsync: image pushes, product shelves and
 * editorial blocks.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.MobileApp.Models
{
    public class HomeContentModel
    {
        public List<ImagePushContentModel> ImagePushs { get; set; }

        public List<ShelfPushContentModel> ShelfPushs { get; set; }

        public List<EditorialModel> Editorials { get; set; }
    }
}
