using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.EventSourcing.Persistence.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes
{
	/// <summary>
	/// Base class for a storage of entities
	/// </summary>
	public abstract class ModelStorage
	{
		/// <summary>
		/// Object used to lock exclusive access to the underlying DB connection
		/// </summary>
		private static readonly object Locker = new object();

		/// <summary>
		/// Underlying storage used
		/// </summary>
		private readonly IEntitiesStorage storage;

		/// <summary>
		/// Simple constructor
		/// </summary>
		/// <param name="storage"></param>
		protected ModelStorage(IEntitiesStorage storage)
		{
			this.storage = storage;
		}

		/// <summary>
		/// Dispose the DB connection
		/// </summary>
		public void Dispose()
		{
			// Taken so disposal cannot run while another thread is inside a storage call.
			lock (Locker)
			{
				storage.Dispose();
			}
		}

		/// <summary>
		/// Delete all items of a specific type
		/// </summary>
		/// <typeparam name="T"></typeparam>
		public void DeleteAll<T>()
		{
			try
			{
				lock (Locker)
				{
					storage.DeleteAll<T>();
				}
			}
			catch (Exception x)
			{
				// Every write wraps failures in EntityStorageException so callers see one
				// exception type.
				throw new EntityStorageException("failed to delete all " + typeof(T), x, null);
			}
		}

		/// <summary>
		/// Delete the specified entity
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="entity"></param>
		public void Delete<T>(T entity)
		{
			try
			{
				lock (Locker)
				{
					storage.Delete(entity);
				}
			}
			catch (Exception x)
			{
				throw new EntityStorageException("failed to delete " + typeof(T), x, entity);
			}
		}

        public void DeleteMany<T>(IEnumerable<T> entities)
		{
			try
			{
				lock (Locker)
				{
					// Deletes run one by one with no transaction; a failure midway leaves earlier
					// rows already deleted.
					foreach (var entity in entities)
					{
						storage.Delete(entity);
					}
				}
			}
			catch (Exception x)
			{
				// The message says update although this deletes; the entities are attached to the
				// exception.
				throw new EntityStorageException("failed to update " + typeof(IEnumerable<T>), x, entities);
			}
		}

		public void DeleteKey<T>(object primaryKey)
		{
			try
			{
				lock (Locker)
				{
					storage.DeleteKey<T>(primaryKey);
				}
			}
			catch (Exception x)
			{
				throw new EntityStorageException("failed to delete key" + typeof(T), x, primaryKey);
			}
		}

		/// <summary>
		/// Reset a specific table
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="entities"></param>
		public void Reset<T>(IEnumerable<T> entities)
		{
			try
			{
				lock (Locker)
				{
					// Both steps run under one lock so no reader sees the half-cleared table, but
					// nothing rolls the delete back if the insert fails.
					storage.DeleteAll<T>();
					storage.Insert(entities);
				}
			}
			catch (Exception x)
			{
				throw new EntityStorageException("failed to reset " + typeof(T), x, null);
			}
		}

		/// <summary>
		/// Insert a list of entities
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="entities"></param>
		public void InsertMany<T>(IEnumerable<T> entities)
		{
			try
			{
				lock (Locker)
				{
					storage.Insert(entities);
				}
			}
			catch (Exception x)
			{
				throw new EntityStorageException("failed to insert " + typeof(IEnumerable<T>), x, entities);
			}

		}

		/// <summary>
		/// Insert an entity
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="entity"></param>
		public void Insert<T>(T entity)
		{
			try
			{
				lock (Locker)
				{
					storage.Insert(entity);
				}
			}
			catch (Exception x)
			{
				throw new EntityStorageException("failed to insert " + typeof(T), x, entity);
			}
		}

		/// <summary>
		/// Update or insert a list of entities
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="entities"></param>
		public void UpdateMany<T>(IEnumerable<T> entities)
		{
			try
			{
				lock (Locker)
				{
					// Replace semantics: rows with an existing primary key are overwritten whole.
					storage.UpdateOrInsert(entities);
				}
			}
			catch (Exception x)
			{
				throw new EntityStorageException("failed to update " + typeof(IEnumerable<T>), x, entities);
			}
		}

		/// <summary>
		/// Update or insert an entity
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="entity"></param>
		public void Update<T>(T entity)
		{
			try
			{
				lock (Locker)
				{
					storage.UpdateOrInsert(entity);
				}
			}
			catch (Exception x)
			{
				throw new EntityStorageException("failed to update " + typeof(T), x, entity);
			}
		}

		/// <summary>
		/// Select a subset from a specific entities table
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="predicate"></param>
		/// <returns></returns>
		public T[] Find<T>(Func<T, bool> predicate) where T: class, new()
		{
			// Reads catch no exceptions, so raw library errors reach the caller.
			lock (Locker)
			{
				// The predicate is a delegate, so every row is loaded and filtered in memory;
				// ToArray finishes the read before the lock is released.
				return storage.Query<T>().Where(predicate).ToArray();
			}
		}

		public T[] All<T>() where T: class, new()
		{
			lock (Locker)
			{
				return storage.Query<T>().ToArray();
			}
		}

		public IList<T> ExecuteQuery<T>(Func<IEntitiesStorage, IList<T>> f)
		{
			lock (Locker)
			{
				// The delegate runs under the lock; it must not call back into this class from
				// another thread or deadlock will follow.
				return f(storage);
			}
		}

		/// <summary>
		/// take and skip of 0 mean no limit; filtering happens in memory.
		/// </summary>
		public IList<T> GetAll<T>(int take = 0, int skip = 0, Func<T, object> orderBy = null, Func<T, object> orderByDescending = null, Func<T, bool> where = null) where T: class, new()
		{
			lock (Locker)
			{
				var result = storage.Query<T>();
				if (where != null)
				{
					result = result.Where(where);
				}
				if (orderByDescending != null)
				{
					result = result.OrderByDescending(orderByDescending);
				}
				// A later OrderBy replaces the descending order, so when both are given only
				// orderBy takes effect.
				if (orderBy != null)
				{
					result = result.OrderBy(orderBy);
				}
				if (skip != 0)
				{
					result = result.Skip(skip);
				}
				if (take != 0)
				{
					// Skip runs before Take: take 10, skip 5 returns items 6 to 15.
					result = result.Take(take);
				}
				return result.ToList();
			}
		}
		public IList<TO> Map<TI, TO>(Func<TI, TO> mapper, int take = 0, int skip = 0, Func<TI, object> orderBy = null, Func<TI, object> orderByDescending = null, Func<TI, bool> where = null) where TI : class, new()
		{
			lock (Locker)
			{
				var result = storage.Query<TI>();
				if (where != null)
				{
					result = result.Where(where);
				}
				if (orderByDescending != null)
				{
					result = result.OrderByDescending(orderByDescending);
				}
				if (orderBy != null)
				{
					result = result.OrderBy(orderBy);
				}
				if (skip != 0)
				{
					result = result.Skip(skip);
				}
				if (take != 0)
				{
					result = result.Take(take);
				}
				// Mapping happens inside the lock because the query is lazy until ToList.
				return result.Select(mapper).ToList();
			}
		}
	}

}
