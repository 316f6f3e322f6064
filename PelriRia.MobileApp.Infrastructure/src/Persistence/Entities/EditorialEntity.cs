/*
 * SQLite.Net row for an editorial item with two images, a background image, two links, a type id
 * and an Order value, keyed by an auto-incremented Id.
 */
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class EditorialEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id  { get; set; }
        public int TypeId  { get; set; }
        public string FirstImage  { get; set; }
        public string SecondImage  { get; set; }
        public string BackgroundImage  { get; set; }
        public string FirstLink  { get; set; }
        public string SecondLink  { get; set; }
        public int Order { get; set; }
    }
}
