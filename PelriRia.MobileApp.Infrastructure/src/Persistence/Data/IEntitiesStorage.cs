/*
 * Describes a disposable SQLite.Net entity store. Entity types are registered with table create
 * flags, and the store is returned for chaining. Rows are then inserted, upserted, queried or
 * deleted, one at a time, in bulk, or by primary key.
 */
using System;
using System.Collections.Generic;
using SQLite.Net.Interop;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data
{

    public interface IEntitiesStorage : IDisposable
    {
        IEntitiesStorage RegisterEntityType<T>(CreateFlags flags = CreateFlags.None);

        void Insert<T>(T entity);

        void Insert<T>(IEnumerable<T> entities);

        void UpdateOrInsert<T>(T entity);

        void UpdateOrInsert<T>(IEnumerable<T> entities);

        IEnumerable<T> Query<T>() where T : class, new();

        void DeleteAll<T>();

        void Delete<T>(T entity);

        void DeleteKey<T>(object primaryKey);
    }
}
