/*
 * Persists account records and hands them out as models that save themselves. Single-model Insert
 * and Update both upsert, matching a stored entity's UserId against the model's Id. Models
 * returned by Find and All write themselves back through that upsert whenever one of their
 * properties changes. Batch insert, update and delete convert models straight to entities and skip
 * the lookup. Clear and DeleteAll both remove every account row. The constructor registers the
 * entity type with the storage before any of these calls run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class AccountStorage : ModelStorage, IAccountRepository, IModelStorage<CurrentAccountModel, AccountEntity>
    {
        private readonly AccountConverter converter;

        public AccountStorage(IEntitiesStorage storage) : base(storage)
        {
            storage.RegisterEntityType<AccountEntity>();
            converter = new AccountConverter();
        }

        public IEntityConverter<AccountEntity, CurrentAccountModel> Converter
        {
            get
            {
                return converter;
            }
        }

        public void Insert(CurrentAccountModel model)
        {
            UpdateOrInsert(model);
        }

        private void UpdateOrInsert(CurrentAccountModel model)
        {
            // The model's Id is matched against the entity's UserId, not its own key.
            var entity = Find<AccountEntity>(a => a.UserId == model.Id).FirstOrDefault();
            if (entity == null)
            {
                var newEntity = Converter.Convert(model);
                Insert(newEntity);
            }
            else
            {
                // Copying onto the loaded entity keeps its stored key and any fields not listed
                // here unchanged.
                entity.Email = model.Email;
                entity.ImageUrl = model.ImageUrl;
                entity.Token = model.Token;
                entity.TrackingId = model.TrackingId;
                entity.UserName = model.UserName;
                entity.IsSubscriber = model.IsSubscriber;
                entity.Cobranding = model.Cobranding;
                Update(entity);
            }
        }

        public void Update(CurrentAccountModel model)
        {
            UpdateOrInsert(model);
        }

        public IList<CurrentAccountModel> Find(Func<AccountEntity, bool> predicate)
        {
            return Find<AccountEntity>(predicate).Select(GetModel).ToList();
        }

        public IList<CurrentAccountModel> All()
        {
            return All<AccountEntity>().Select(GetModel).ToList();
        }

        private CurrentAccountModel GetModel(AccountEntity e)
        {
            var model = Converter.Convert(e);
            // Every property change triggers an upsert. Each call to Find or All returns fresh
            // models, each with its own handler.
            model.PropertyChanged += (sender, args) => Update(model);
            return model;
        }

        public void DeleteAll()
        {
            DeleteAll<AccountEntity>();
        }

        /// <summary>
        /// Unlike the single-model Insert, this does not check for an existing row first.
        /// </summary>
        public void Insert(IEnumerable<CurrentAccountModel> models)
        {
            InsertMany(models.Select(m => Converter.Convert(m)));
        }

        public void Update(IEnumerable<CurrentAccountModel> models)
        {
            UpdateMany(models.Select(m => Converter.Convert(m)));
        }

        public void Delete(CurrentAccountModel model)
        {
            Delete(Converter.Convert(model));
        }

        public void Delete(IEnumerable<CurrentAccountModel> models)
        {
            DeleteMany(models.Select(m => Converter.Convert(m)));
        }

        public void Clear()
        {
            DeleteAll<AccountEntity>();
        }

        public void Reset(IEnumerable<CurrentAccountModel> models)
        {
            var entities = models.Select(m => Converter.Convert(m));
            Reset(entities);
        }
    }
}
