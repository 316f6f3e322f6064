// Replacement of the SQLite.Net-PCL exception: raised for any error of sqlite-net-pcl.
using System;

namespace SQLite.Net
{
    public class SQLiteException : Exception
    {
        public SQLiteException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
