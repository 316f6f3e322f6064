/*
 * Subclasses write the plain mappings; the public overloads call them and then run each assigner
 * on the result, in the order given.
 */
using System;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters
{
    internal abstract class EntityConverterBase<TEntity, TModel> : IEntityConverter<TEntity, TModel>
    {
        protected abstract TEntity Convert(TModel model);

        protected abstract TModel Convert(TEntity entity);

        public TEntity Convert(TModel model, params Action<TEntity>[] propertyAssigners)
        {
            // With one argument this binds to the abstract mapping, not back to this method,
            // because C# prefers a normal-form match over params expansion.
            TEntity entity = Convert(model);

            foreach (Action<TEntity> assigner in propertyAssigners)
                assigner(entity);

            return entity;
        }

        public TModel Convert(TEntity entity, params Action<TModel>[] propertyAssigners)
        {
            // A null entity yields default and no assigner runs; the model-to-entity overload has
            // no such guard.
            if (entity == null)
                return default(TModel);

            TModel model = Convert(entity);

            foreach (Action<TModel> assigner in propertyAssigners)
                assigner(model);

            return model;
        }
    }
}
