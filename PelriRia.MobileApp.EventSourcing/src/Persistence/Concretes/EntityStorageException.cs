/*
 * Exception that wraps a storage failure's inner exception and keeps the entity involved, readable
 * through Entity, for whoever catches it.
 */
using System;

namespace PelriRia.MobileApp.EventSourcing.Persistence.Concretes
{
    public class EntityStorageException : Exception
    {
        private readonly object entity;

        public EntityStorageException(string message, Exception innerException, object entity)
            : base(message, innerException)
        {
            this.entity = entity;
        }

        public object Entity
        {
            get { return entity; }
        }
    }
}
