using System;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters
{
    /// <summary>
    ///     An entity converter converts a model into an entity and conversely
    /// </summary>
    public interface IEntityConverter<TEntity, TModel>
    {
        /// <summary>
        ///     Converts a model into an entity
        /// </summary>
        /// <param name="entity">model to convert</param>
        /// <param name="propertyAssigners">property assigners to apply on the result of the conversion</param>
        /// <returns>converted entity</returns>
        TEntity Convert(TModel entity, params Action<TEntity>[] propertyAssigners);

        /// <summary>
        ///     converts an entity into a model
        /// </summary>
        /// <param name="model">entity to convert</param>
        /// <param name="propertyAssigners">property assigners to apply on the result of the conversion</param>
        /// <returns>converted model</returns>
        TModel Convert(TEntity model, params Action<TModel>[] propertyAssigners);
    }
}
