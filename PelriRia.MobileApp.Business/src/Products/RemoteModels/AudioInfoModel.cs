/*
 * Target of the streaming service's info response, deserialized with Newtonsoft. It holds the
 * chapter playlist, total size and duration, and the display metadata shown for an audiobook.
 */
#region

using System.Collections.Generic;

#endregion

namespace PelriRia.MobileApp.Business.Products.RemoteModels
{
    public class AudioInfoModel
    {
        public int ProductId { get; set; }

        public IList<AudioChapterModel> PlaylistModel { get; set; }

        public double TotalSize { get; set; }

        public double TotalDuration { get; set; }

        public string Thumbnail { get; set; }

        public string Author { get; set; }

        public string Title { get; set; }

        public bool IsExtract { get; set; }

        public string Narrator { get; set; }

        public int NbParts { get; set; }
    }
}
