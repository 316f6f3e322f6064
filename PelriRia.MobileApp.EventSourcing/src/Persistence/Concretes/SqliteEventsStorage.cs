/*
 * Thin wrapper over one SQLite.Net connection opened on the database file at construction; each
 * method maps to one connection call on the EventEntity table.
 */
using System.Collections.Generic;
using SQLite.Net;
using SQLite.Net.Interop;

namespace PelriRia.MobileApp.EventSourcing.Persistence.Concretes
{
    public class SqliteEventsStorage
    {
        private readonly string databasePath;
        private readonly SQLiteConnection db;

        public SqliteEventsStorage(ISQLitePlatform sqlitePlatform, string databasePath)
        {
            this.databasePath = databasePath;
            db = new SQLiteConnection(sqlitePlatform, databasePath);            
            // Makes sure the EventEntity table exists before any query.
            db.CreateTable<EventEntity>();
        }

        public void Dispose()
        {
            db.Dispose();
        }

        public string DatabasePath
        {
            get { return databasePath; }
        }

        public void DeleteAll()
        {
            db.DeleteAll<EventEntity>();
        }

        public void Delete(EventEntity entity)
        {
            db.Delete(entity);
        }

        public void DeleteKey(object primaryKey)
        {
            db.Delete<EventEntity>(primaryKey);
        }

        public void Insert(EventEntity entity)
        {
            db.Insert(entity, typeof (EventEntity));
        }

        public void Insert(IEnumerable<EventEntity> entities)
        {
            db.InsertAll(entities, typeof (EventEntity));
        }

        public void UpdateOrInsert(EventEntity entity)
        {
            // Replaces the row with the same primary key Id, or inserts it if there is none.
            db.InsertOrReplace(entity, typeof (EventEntity));
        }

        public void UpdateOrInsert(IEnumerable<EventEntity> entities)
        {
            db.InsertOrReplaceAll(entities, typeof (EventEntity));
        }

        public IEnumerable<EventEntity> Query()
        {
            // Returned as IEnumerable, so Where, OrderBy and Count applied by callers run in
            // memory over the rows read from the table.
            return db.Table<EventEntity>();
        }
    }
}
