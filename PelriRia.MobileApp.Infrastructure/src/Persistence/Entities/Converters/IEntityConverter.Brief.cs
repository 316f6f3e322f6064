/*
 * Converts both ways between an entity and a model, taking optional actions on the target type.
 */
using System;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters
{
    public interface IEntityConverter<TEntity,TModel>
    {
        TEntity Convert(TModel model, params Action<TEntity>[] propertyAssigners);
        TModel Convert(TEntity entity, params Action<TModel>[] propertyAssigners);
    }
}
