/*
 * Persists a user's reading settings as key/value rows, one per model property, and rebuilds a
 * live model from them. Writes go through BuildSettingEntities, which reflects over the model's
 * properties; reads look up each known key by the property name taken from a lambda, so keys and
 * property names must stay in step. The model All returns rewrites every row through Update
 * whenever one of its properties changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite.Net.Interop;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Settings;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class UserSettingsStorage : ModelStorage, IUserSettingsRepository
    {
        public UserSettingsStorage(IEntitiesStorage storage) : base(storage)
        {
            storage.RegisterEntityType<UserSettingEntity>(CreateFlags.None);
        }
        public IEntityConverter<UserSettingEntity, UserSettingsModel> Converter => new UserSettingConverter();
        /// <summary>
        /// Adds rows without removing earlier ones; if a key already exists, lookups take whichever
        /// matching row comes first in the array.
        /// </summary>
        public void Insert(UserSettingsModel model)
        {
            var entities = BuildSettingEntities(model);

            // Let's insert these new settings
            foreach (UserSettingEntity entity in entities)
                Insert(entity);
        }

        public void Update(UserSettingsModel model)
        {
            // Rows are built before anything is deleted, so a failure while reading properties
            // leaves stored settings intact; the delete takes no filter, and the fresh set
            // replaces every row.
            var entities = BuildSettingEntities(model);

            // Let's delete all previous settings for this account
            DeleteAll<UserSettingEntity>();

            // Let's insert these new settings
            foreach (UserSettingEntity entity in entities)
                Insert(entity);
        }

        /// <summary>
        /// Key is the property name and Value its ToString text, null becoming an empty string;
        /// FontSize 120 gives Key "FontSize", Value "120", and NightMode true gives "True", which
        /// bool.Parse reads back.
        /// </summary>
        private static List<UserSettingEntity> BuildSettingEntities(UserSettingsModel model)
        {
            return
                model.GetType()
                     .GetRuntimeProperties()
                     .Select(p => new { p, value = p.GetValue(model) })
                     .Select(
                         a =>
                         new UserSettingEntity
                             {
                                 Key = a.p.Name,
                                 Value = a.value == null ? string.Empty : a.value.ToString(),
                                 UserId = model.UserId
                             })
                     .ToList();
        }

        public System.Collections.Generic.IList<UserSettingsModel> Find(Func<UserSettingEntity, bool> predicate)
        {
            return All();
        }

        public IList<UserSettingsModel> All()
        {
            var userSettings = All<UserSettingEntity>();

            var settings = new
            {
                FontName = GetSettingsValue(userSettings, m => m.FontName, ""),
                FontSize = GetSettingsValue(userSettings, m => m.FontSize, 100, int.Parse),
                NightMode = GetSettingsValue(userSettings, m => m.NightMode, false, bool.Parse)
            };

            var model = new UserSettingsModel
            {
                FontName = settings.FontName,
                FontSize = settings.FontSize,
                NightMode = settings.NightMode
            };

            // Each change to any property calls Update, which replaces all rows, so the store
            // follows the model without an explicit save.
            model.PropertyChanged += (sender, args) => Update(model);

            // GetCurrentSettings relies on this array holding exactly one element.
            return new[] { model };
        }

        public UserSettingsModel GetCurrentSettings() => All().Single();

        private string GetSettingsValue(UserSettingEntity[] entities, Expression<Func<UserSettingsModel, string>> expression, string defaultValue)
        {
            // The lambda must be a plain property access such as m => m.FontName; its member name,
            // here "FontName", is the key searched for, and any other lambda shape throws on this
            // cast.
            string name = ((MemberExpression)expression.Body).Member.Name;
            UserSettingEntity setting = entities.FirstOrDefault(e => e.Key == name);
            // A missing key gives the default, but a stored empty string is returned as is.
            return setting == null ? defaultValue : setting.Value;
        }

        private T GetSettingsValue<T>(
            UserSettingEntity[] entities,
            Expression<Func<UserSettingsModel, T>> expression,
            T defaultValue,
            Func<string, T> parseMethod)
        {
            string name = ((MemberExpression)expression.Body).Member.Name;
            UserSettingEntity setting = entities.FirstOrDefault(e => e.Key == name);
            if (setting == null)
                return defaultValue;

            // Parse failures are reported and swallowed: a stored "abc" for FontSize makes
            // int.Parse throw, so 100 is returned instead.
            try
            {
                return parseMethod(setting.Value);
            }
            catch (Exception exc)
            {
                ErrorReportingUtility.Report(exc);
                return defaultValue;
            }
        }

        public void Insert(IEnumerable<UserSettingsModel> model)
        {
        }

        public void Update(IEnumerable<UserSettingsModel> model)
        {
        }

        public void Delete(UserSettingsModel model)
        {
        }

        public void Delete(IEnumerable<UserSettingsModel> models)
        {
        }

        public void Clear()
        {
        }

        public void Reset(IEnumerable<UserSettingsModel> models)
        {
        }
    }
}
