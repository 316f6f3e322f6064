/*
 * Gives repositories a generic base that maps models to entities. The constructor registers
 * TEntity with the storage using the given creation flags, which default to None. Every public
 * operation converts models through the converter the subclass supplies, then calls the matching
 * entity-level method on ModelStorage. Reads convert each entity back into a model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public abstract class DefaultRepository<TModel, TEntity> : ModelStorage, IModelStorage<TModel, TEntity>
          where TEntity : class, new()
    {

        public abstract IEntityConverter<TEntity, TModel> Converter { get; }

        protected DefaultRepository(IEntitiesStorage storage, SQLite.Net.Interop.CreateFlags flags = SQLite.Net.Interop.CreateFlags.None) : base(storage)
        {
            storage.RegisterEntityType<TEntity>(flags);
        }

        public void Insert(TModel model)
        {
            var entity = Converter.Convert(model);
            Insert(entity);
        }

        public void Update(TModel model)
        {
            var entity = Converter.Convert(model);
            Update(entity);
        }

        public IList<TModel> Find(Func<TEntity, bool> predicate)
        {
            var entities = Find<TEntity>(predicate);

            // ToList converts everything immediately, so the caller gets a filled list rather than
            // a deferred query.
            return entities.Select(e => Converter.Convert(e)).ToList();
        }

        public IList<TModel> All()
        {
            var entities = All<TEntity>();

            return entities.Select(e => Converter.Convert(e)).ToList();
        }

        public void Insert(IEnumerable<TModel> models)
        {
            // The Select is lazy, so each model is converted only as InsertMany enumerates the
            // sequence.
            var entities = models.Select(m => Converter.Convert(m));
            InsertMany(entities);
        }

        public void Update(IEnumerable<TModel> models)
        {
            var entities = models.Select(m => Converter.Convert(m));
            UpdateMany(entities);
        }

        public void Delete(TModel model)
        {
            Delete<TEntity>(Converter.Convert(model));
        }

        public void Delete(IEnumerable<TModel> models)
        {
            // Each model is converted and deleted in its own call, not as one batch.
            foreach (var item in models)
                Delete(item);
        }

        public void Clear()
        {
            DeleteAll<TEntity>();
        }

        public void Reset(IEnumerable<TModel> models)
        {
            // Converted entities are passed to the base Reset.
            var entities = models.Select(m => Converter.Convert(m));
            Reset(entities);
        }
    }
}
