/*
 * Stores models of one type by converting them to and from entities through Converter. Find
 * filters on the entity type, so its predicates see stored fields, while results come back as
 * models.
 */
using System;
using System.Collections.Generic;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data
{
    public interface IModelStorage<TModel,TEntity> : IDisposable
    {
        IEntityConverter<TEntity, TModel> Converter { get; }
        void Insert(TModel model);
        void Insert(IEnumerable<TModel> models);
        void Update(TModel model);
        void Update(IEnumerable<TModel> models);
        void Delete(TModel model);
        void Delete(IEnumerable<TModel> models);
        void Reset(IEnumerable<TModel> models);

        IList<TModel> Find(Func<TEntity, bool> predicate);

        IList<TModel> All();

        void Clear();

    }
}
