/*
 * Gives one SQLite-backed queue per event type, each in its own database file under
 * databaseFolder; later requests for the same type return the cached queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLite.Net.Interop;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.EventSourcing.Persistence.Concretes
{
    public class EventsSqliteStorageFactory : IEventsStorageFactory
    {
        private readonly ISQLitePlatform sqlitePlatform;
        private readonly string databaseFolder;

        private readonly Dictionary<Type, object> eventStorages = new Dictionary<Type, object>();

        public EventsSqliteStorageFactory(ISQLitePlatform sqlitePlatform, string databaseFolder)
        {
            this.sqlitePlatform = sqlitePlatform;
            this.databaseFolder = databaseFolder;
        }

        public IEventsQueue<T> Build<T>(int maxRetries = 3) where T : Event, new()
        {
            var typeKey = typeof(T);
            // Example: type My.App.Events+Saved gives My_App_Events_Saved.db, as dots and plus
            // signs become underscores.
            var typeInstanceName = typeKey.FullName.Replace('.', '_').Replace('+', '_') + ".db";
            var databasePath = Path.Combine(databaseFolder, typeInstanceName);
            // A cached queue keeps the maxRetries it was created with; the value passed on later
            // calls has no effect.
            if (eventStorages.ContainsKey(typeKey))
                return (SqliteEventsQueue<T>)eventStorages[typeKey];


            var eventStorage = new SqliteEventsQueue<T>(sqlitePlatform, databasePath, maxRetries);

            eventStorages.Add(typeKey, eventStorage);
            return eventStorage;
        }
    }
}
