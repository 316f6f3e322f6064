/*
 * SQLite.Net row for an image push block; MaxLength sets declared column sizes of 200 or 250, and
 * SelectionPageName is indexed for lookups by page.
 */
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class ImagePushContentEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [MaxLength(200)]
        public string Title { get; set; }
        [MaxLength(250)]
        public string ImageUrl { get; set; }
        [MaxLength(200)]
        [Indexed]
        public string SelectionPageName { get; set; }
    }
}
