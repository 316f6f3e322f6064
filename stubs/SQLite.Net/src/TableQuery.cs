// Replacement of the SQLite.Net-PCL table query: a lazy read of a whole table through sqlite-net-pcl.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SQLite.Net
{
    public class TableQuery<T> : IEnumerable<T> where T : class
    {
        private readonly SQLite.SQLiteConnection db;

        internal TableQuery(SQLite.SQLiteConnection db, SQLite.TableMapping table)
        {
            this.db = db;
            Table = table;
        }

        public SQLite.TableMapping Table { get; }

        public IEnumerator<T> GetEnumerator() =>
            db.Query(Table, $"select * from \"{Table.TableName}\"").Cast<T>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
