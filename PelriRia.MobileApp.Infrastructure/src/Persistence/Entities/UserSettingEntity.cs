/*
 * Key/value setting row written by UserSettingsStorage, one per settings-model property; Value
 * keeps the property's ToString text, and UserId is indexed.
 */
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class UserSettingEntity
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        [MaxLength(100)]
        public string Key { get; set; }

        [MaxLength(200)]
        public string Value { get; set; }

        [Indexed]
        public int UserId { get; set; }
    }
}
