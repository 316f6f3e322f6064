// Replacement of the SQLite.Net-PCL connection: hands on to sqlite-net-pcl's SQLite.SQLiteConnection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SQLite.Net.Attributes;
using SQLite.Net.Interop;

namespace SQLite.Net
{
    public class SQLiteConnection : IDisposable
    {
        private readonly SQLite.SQLiteConnection db;

        /// <summary>
        /// The platform argument is ignored here, while SQLite.Net-PCL makes its native calls
        /// through it.
        /// </summary>
        public SQLiteConnection(ISQLitePlatform sqlitePlatform, string databasePath)
        {
            try
            {
                db = new SQLite.SQLiteConnection(databasePath);
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new SQLiteException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Creates the table or adds its missing columns; a [Default] column that is added is set to
        /// its default in the rows already there.
        /// </summary>
        public void CreateTable<T>(Interop.CreateFlags createFlags = Interop.CreateFlags.None)
        {
            // This CreateTable returns nothing, unlike SQLite.Net-PCL's, which returns an int.
            var map = db.GetMapping(typeof(T), (SQLite.CreateFlags)createFlags);
            var existing = db.GetTableInfo(map.TableName).Select(c => c.Name).ToList();
            Wrap(() => db.CreateTable(typeof(T), (SQLite.CreateFlags)createFlags));
            if (existing.Count == 0)
                return;
            foreach (var column in map.Columns.Where(c => !existing.Contains(c.Name, StringComparer.OrdinalIgnoreCase)))
            {
                var defaultValue = (DefaultAttribute)Attribute.GetCustomAttribute(column.PropertyInfo, typeof(DefaultAttribute));
                if (defaultValue != null)
                    db.Execute($"update \"{map.TableName}\" set \"{column.Name}\" = ? where \"{column.Name}\" is null", defaultValue.Value);
            }
        }

        public List<SQLite.SQLiteConnection.ColumnInfo> GetTableInfo(string tableName) => db.GetTableInfo(tableName);

        public SQLite.SQLiteCommand CreateCommand(string cmdText, params object[] args) => db.CreateCommand(cmdText, args);

        public TableQuery<T> Table<T>() where T : class => new TableQuery<T>(db, db.GetMapping(typeof(T)));

        public int DeleteAll<T>() => Wrap(() => db.DeleteAll(db.GetMapping(typeof(T))));

        public int Delete(object objectToDelete) => Wrap(() => db.Delete(objectToDelete));

        public int Delete<T>(object primaryKey) => Wrap(() => db.Delete(primaryKey, db.GetMapping(typeof(T))));

        public int DropTable<T>() => Wrap(() => db.DropTable(db.GetMapping(typeof(T))));

        public int Insert(object obj) => Wrap(() => db.Insert(obj));

        public int Insert(object obj, Type objType) => Wrap(() => db.Insert(obj, objType));

        public int InsertAll(IEnumerable objects, Type objType) => Wrap(() => db.InsertAll(objects, objType));

        public int InsertOrReplace(object obj, Type objType) => Wrap(() => db.InsertOrReplace(obj, objType));

        public int InsertOrReplaceAll(IEnumerable objects, Type objType)
        {
            var count = 0;
            Wrap(() => db.RunInTransaction(() =>
            {
                foreach (var obj in objects)
                    count += db.InsertOrReplace(obj, objType);
            }));
            return count;
        }

        public void Dispose() => db.Dispose();

        private static void Wrap(Action action) => Wrap(() => { action(); return 0; });

        private static TResult Wrap<TResult>(Func<TResult> action)
        {
            try
            {
                return action();
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new SQLiteException(ex.Message, ex);
            }
        }
    }
}
