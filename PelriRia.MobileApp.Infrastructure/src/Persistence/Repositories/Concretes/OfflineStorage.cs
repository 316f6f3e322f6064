/*
 * Persists which products each user has marked for offline use. Each OfflineEntity row holds only
 * a product id, user id, date and auto-download flag, while the product itself is stored through
 * the injected product repository. Single-model writes touch both stores: the offline row first,
 * then the product. Reads either look up the product for each entity (Find) or join products and
 * their optional extracts in one query (All). The bulk methods convert models with
 * OfflineConverter and hand them to the ModelStorage base without writing any product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class OfflineStorage : ModelStorage, IOfflineRepository
    {
        private readonly IProductRepository productStorage;
        /// <summary>
        /// Static, so the find-then-update-or-insert in Update is serialized across every
        /// OfflineStorage instance, not only within one.
        /// </summary>
        private static readonly object locker = new object();
        private readonly OfflineConverter converter;

        public OfflineStorage(IEntitiesStorage storage, IProductRepository productStorage)
            : base(storage)
        {
            this.productStorage = productStorage;
            converter = new OfflineConverter();
            // Registers the offline entity type with the injected storage when the repository is
            // constructed.
            storage.RegisterEntityType<OfflineEntity>();
        }
        public IEntityConverter<OfflineEntity, OfflineModel> Converter
        {
            get
            {
                return converter;
            }
        }

        public void Insert(OfflineModel model)
        {
            Insert(new OfflineEntity
            {
                ProductId = model.Product.Id,
                OfflinedDate = model.OfflinedDate,
                UserId = model.UserId,
                SkipAutoDownload = model.SkipAutoDownload
            });

            // The offline row stores only the product id, so the product is written through its
            // own repository.
            productStorage.Insert(model.Product);
        }

        public void Update(OfflineModel model)
        {
            lock (locker)
            {
                // Rows are matched on the ProductId and UserId pair, so each user keeps a separate
                // row for the same product.
                var fav = Find<OfflineEntity>(e => e.ProductId == model.Product.Id && e.UserId==model.UserId).FirstOrDefault();

                if (fav != null)
                {
                    fav.OfflinedDate = model.OfflinedDate;
                    fav.SkipAutoDownload = model.SkipAutoDownload;
                    Update<OfflineEntity>(fav);
                }
                else
                    Insert(model);

                // Runs on both branches, so the product record is refreshed even when the offline
                // row was just inserted.
                productStorage.Update(model.Product);
            }
        }

        public IList<OfflineModel> Find(Func<OfflineEntity, bool> predicate)
        {
            return Find<OfflineEntity>(predicate)
                .Select(BuildOfflineModel)
                .Where(f => f.Product != null)
                .ToList();
        }

        public IList<OfflineModel> All()
        {
            var extractConverter = new ProductExtractConverter();

            // The offline rows are inner-joined to products and left-joined to extracts. An
            // offline row for product 5 with no extract still yields a model, and its extract is
            // converted from null. An offline row whose product 5 has no ProductEntity is dropped.
            var result = this.ExecuteQuery(storage =>
                  (from fav in storage.Query<OfflineEntity>()
                   join prod in storage.Query<ProductEntity>()
                   on fav.ProductId equals prod.ProductId
                   select new { fav, prod })
                   .GroupJoin(
                    storage.Query<ProductExtractEntity>(),
                    a => a.prod.ProductId,
                    e => e.ProductId,
                    (a, j) => new { a, j })
                    .SelectMany(a => a.j.DefaultIfEmpty(),
          (a, extract) =>
          {
              var m = new OfflineModel();
              m.OfflinedDate = a.a.fav.OfflinedDate;
              m.Product = productStorage.Converter.Convert(a.a.prod,
                  model => model.Extract = extractConverter.Convert(extract)
                  );
              m.UserId = a.a.fav.UserId;
              m.SkipAutoDownload = a.a.fav.SkipAutoDownload;

              return m;
          })
                .ToList());


            return result;
        }

        private OfflineModel BuildOfflineModel(OfflineEntity entity)
        {
            // Issues one product query per entity. A missing product leaves Product null, which
            // Find then filters out.
            var product = productStorage.Find(p => p.ProductId == entity.ProductId).FirstOrDefault();
            return Converter.Convert(entity, model => model.Product = product);
        }

        #region methods needed for synchronization

        public void Delete(int userId, int productId)
        {
            // Loads every offline row and filters in memory. If no row matches the user and
            // product pair, nothing is deleted.
            var all = All<OfflineEntity>();

            var item = all.FirstOrDefault(f => f.ProductId == productId && f.UserId == userId);

            if (item == null)
                return;

            DeleteKey<OfflineEntity>(item.Id);
        }

        public void Insert(IEnumerable<OfflineModel> models)
        {
            // Like the other bulk methods, this writes only offline rows and leaves products
            // untouched.
            InsertMany(models.Select(m => Converter.Convert(m)));
        }

        public void Update(IEnumerable<OfflineModel> models)
        {
            UpdateMany(models.Select(m => Converter.Convert(m)));
        }

        public void Delete(OfflineModel model)
        {
            Delete(Converter.Convert(model));
        }

        public void Delete(IEnumerable<OfflineModel> models)
        {
            DeleteMany(models.Select(m => Converter.Convert(m)));
        }

        public void Clear()
        {
            DeleteAll<OfflineEntity>();
        }

        public void Reset(IEnumerable<OfflineModel> models)
        {
            var entities = models.Select(m => Converter.Convert(m));
            Reset(entities);
        }

        #endregion
    }
}
