/*
 * Changes the SQLite schema through raw commands and moves rows from an old entity table into a
 * new one. Table names are quoted before going into the ALTER statement. Migration reads the old
 * table, converts each row with the supplied transformer, inserts the result and can then drop the
 * old table.
 */
using System;
using System.Linq;
using SQLite.Net;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes
{
	public class SqliteSchemaMigrationManager : ISqliteSchemaMigrationManager
	{
		private readonly SQLiteConnection db;

		public SqliteSchemaMigrationManager(SQLiteConnection db)
		{
			this.db = db;
		}

		public void RenameTable(string name, string newName)
		{
			// Both names are quoted, so names with spaces or quotes still form one identifier.
			var cmd = string.Format("Alter table {0} rename to {1}", QuoteIdentifier(name), QuoteIdentifier(newName));
			db.CreateCommand(cmd).ExecuteNonQuery();
		}

		private static string QuoteIdentifier(string identifier)
		{
			// Wraps in double quotes and doubles inner ones: a"b becomes "a""b"; null becomes "".
			return "\"" + (identifier ?? string.Empty).Replace("\"", "\"\"") + "\"";
		}

		public void MigrateData<TNew, TOld>(IEntityTransformer<TNew, TOld> transformer, bool deleteOldTable = true)
			where TNew : class
			where TOld : class
		{
			var query = db.Table<TOld>();
			var columns = db.GetTableInfo(query.Table.TableName);
			// A missing old table yields no columns, so nothing is inserted or dropped.
			if (columns.Any())
			{
				// Rows are loaded into memory before any insert, so writing new rows never
				// overlaps the read.
				var values = query.ToArray();
				var transformed = values.Select(s => transformer.Transform(s));
				foreach (var item in transformed)
				{
					db.Insert(item);
				}
				if (deleteOldTable)
				{
					db.DropTable<TOld>();
				}
			}
		}
	}

}
