using System.Collections.Generic;
using System.Linq;
using SQLite.Net;
using SQLite.Net.Interop;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes
{
	/// <summary>
	/// Implements <c>IEntitiesStorage</c> with SQLite.net
	/// </summary>
	public class SqliteEntitiesStorage : IEntitiesStorage
	{
		/// <summary>
		/// SQLite.net connection
		/// </summary>
		private readonly SQLiteConnection db;

		/// <summary>
		/// Initializes a new instance of the <see cref="SqliteEntitiesStorage"/> class.
		/// </summary>
		/// <param name="db">The db.</param>
		public SqliteEntitiesStorage(SQLiteConnection db)
	    {
	        // The connection is owned elsewhere; Dispose below does nothing and leaves it open.
	        this.db = db;
	    }

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Registers the entity type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="flags">The flags.</param>
		/// <returns></returns>
		public IEntitiesStorage RegisterEntityType<T>(CreateFlags flags = CreateFlags.None)
		{
			// Returns this so registrations can be chained.
			db.CreateTable<T>(flags);
			return this;
		}

		/// <summary>
		/// Deletes all entities of type <c>T</c> from the storage.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		public void DeleteAll<T>()
		{
			db.DeleteAll<T>();
		}

		/// <summary>
		/// Deletes the specified entity from the storage.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		/// <param name="entity">The entity.</param>
		public void Delete<T>(T entity)
		{
			db.Delete(entity);
		}

		/// <summary>
		/// Deletes the entity specified by its primary key from the storage.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		/// <param name="primaryKey">The primary key.</param>
		public void DeleteKey<T>(object primaryKey)
		{
			// Deletes by primary key value without loading the row.
			db.Delete<T>(primaryKey);
		}

		/// <summary>
		/// Inserts the specified entity into the storage. If an entity with the same primary key already exists,
		/// this method throws an exception.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		/// <param name="entity">The entity.</param>
		public void Insert<T>(T entity)
		{
			// Passes typeof(T) so the table follows the declared type, not a runtime subtype.
			db.Insert(entity, typeof(T));
		}

		/// <summary>
		/// Inserts the entities into the storage. If an entity with the same primary key already exists,
		/// this method throws an exception.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		/// <param name="entities">The collection of entities</param>
		public void Insert<T>(IEnumerable<T> entities)
		{
			// A duplicate key throws; per the comment above, existing rows are not replaced.
			db.InsertAll(entities, typeof(T));
		}

		/// <summary>
		/// Inserts or updates the specified entity into the storage.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		/// <param name="entity">The entity.</param>
		public void UpdateOrInsert<T>(T entity)
		{
			// Replace semantics overwrite every column of an existing row with the same key.
			db.InsertOrReplace(entity, typeof(T));
		}

		/// <summary>
		/// Inserts or updates the entities into the storage.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		/// <param name="entities">The entities.</param>
		public void UpdateOrInsert<T>(IEnumerable<T> entities)
		{
			db.InsertOrReplaceAll(entities, typeof(T));
		}

		/// <summary>
		/// Queries the storage for all entities of type <c>T</c>. Provides results as a <c>IEnumerable</c> interface
		/// to be able to run further LINQ queries against the output stream. <c>Query</c> always runs against the whole
		/// set of entities of type <c>T</c> in the storage, additional criteria must be specified within further LINQ queries.
		/// </summary>
		/// <typeparam name="T">Entity type</typeparam>
		/// <returns><c>IEnumerable</c> stream of records from the storage</returns>
		public IEnumerable<T> Query<T>() where T : class, new()
		{
			// Lazy; the table is read only when the caller enumerates, so enumeration must happen
			// while the caller holds the lock.
			return db.Table<T>();
		}
	}

}
