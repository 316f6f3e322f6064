/*
 * Persists users' favorite products by storing one FavoriteEntity per user and product beside the
 * product itself, which goes to the injected product repository. Single inserts and updates write
 * both the favorite and its product. The batch methods, deletes, Clear and Reset touch only
 * favorite entities. Reads rebuild each FavoriteModel by attaching its product: Find looks the
 * product up through the product repository, while All joins the favorite, product and extract
 * data in one query. Both reads leave out favorites whose product cannot be found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class FavoriteStorage : ModelStorage, IFavoriteRepository
    {
        private readonly IProductRepository productStorage;

        public FavoriteStorage(IEntitiesStorage storage, IProductRepository productStorage)
            : base(storage)
        {
            this.productStorage = productStorage;
            this.converter = new FavoriteConverter();

            // Registers FavoriteEntity with the shared entity storage so that storage knows the
            // type before any favorite is read or written.
            storage.RegisterEntityType<FavoriteEntity>();
        }

        private readonly FavoriteConverter converter;

        /// <summary>
        /// Hides the base converter with the FavoriteConverter built in the constructor, which the
        /// conversion methods below use.
        /// </summary>
        public new IEntityConverter<FavoriteEntity, FavoriteModel> Converter
        {
            get { return this.converter; }
        }

        public void Insert(FavoriteModel model)
        {
            // The entity keeps only the product id, so the product is written separately
            // afterwards, and model.Product must not be null.
            Insert(new FavoriteEntity
            {
                ProductId = model.Product.Id,
                FavoritedDate = model.FavoritedDate,
                UserId = model.UserId,
                SkipAutoDownload = model.SkipAutoDownload,
            });
            this.productStorage.Insert(model.Product);
        }

        /// <summary>
        /// Being static, this lock is shared by Update calls on every FavoriteStorage instance. The
        /// lookup and the insert-or-update then run as one step, so two concurrent updates for the
        /// same pair cannot both miss and insert twice.
        /// </summary>
        static readonly object locker = new object();

        //To determine if the object already exists, we use both the userId and the ProductId.
        //One product can only be favorited once per user.
        public void Update(FavoriteModel model)
        {
            lock (locker)
            {
                var existing = this.Find<FavoriteEntity>(p => p.ProductId == model.Product.Id && p.UserId == model.UserId).FirstOrDefault();
                if (existing != null)
                {
                    existing.FavoritedDate = model.FavoritedDate;
                    existing.SkipAutoDownload = model.SkipAutoDownload;
                    Update<FavoriteEntity>(existing);
                }
                else
                    Insert(model);
                // This runs in both branches. After the else branch, the product that
                // Insert(model) just stored gets updated again.
                this.productStorage.Update(model.Product);
            }
        }

        /// <summary>
        /// Favorites whose product is not found get a null Product and are filtered out, so the
        /// list can be shorter than the matching entities.
        /// </summary>
        public IList<FavoriteModel> Find(Func<FavoriteEntity, bool> predicate)
        {
            return this.Find<FavoriteEntity>(predicate)
                .Select(BuildFavoriteModel)
                .Where(f => f.Product != null)
                .ToList();
        }

        public IList<FavoriteModel> All()
        {
            var extractConverter = new ProductExtractConverter();
            IList<FavoriteModel> result = ExecuteQuery(storage =>
            {
                // The inner Join drops favorites without a product, and the GroupJoin with
                // DefaultIfEmpty keeps products that have no extract. Each favorite yields one
                // model per matching extract row, or a single model whose extract is converted
                // from null when there is none.
                return storage.Query<FavoriteEntity>()
                                .Join(storage.Query<ProductEntity>(),
                                        fav => fav.ProductId,
                                        prod => prod.ProductId,
                                        (fav, prod) => new { fav, prod })
                                .GroupJoin(storage.Query<ProductExtractEntity>(),
                                          a => a.prod.ProductId,
                                          e => e.ProductId,
                                          (a, j) => new { a, j })
                                .SelectMany(r0 => r0.j.DefaultIfEmpty(),
                                            (r0, extract) =>
                                            {
                                                var favorite = new FavoriteModel();
                                                favorite.FavoritedDate = r0.a.fav.FavoritedDate;
                                                favorite.Product = productStorage.Converter.Convert(r0.a.prod, model => model.Extract = extractConverter.Convert(extract));
                                                favorite.UserId = r0.a.fav.UserId;
                                                favorite.SkipAutoDownload = r0.a.fav.SkipAutoDownload;
                                                return favorite;
                                            })                               
                                .ToList();
            });
            return result;
        }

        private FavoriteModel BuildFavoriteModel(FavoriteEntity entity)
        {
            // Uses the first product with the same ProductId, or null if there is none.
            var productModel = this.productStorage.Find(p => p.ProductId == entity.ProductId).FirstOrDefault();
            return Converter.Convert(entity, model => model.Product = productModel);
        }

        public void Delete(int userId, int productId)
        {
            // Scans all favorite entities for the user and product pair and deletes only the first
            // match by its key. An unknown pair does nothing.
            var all = base.All<FavoriteEntity>();
            var fav = all.FirstOrDefault(f => f.ProductId == productId && f.UserId == userId);
            if (fav == null)
                return;

            base.DeleteKey<FavoriteEntity>(fav.Id);
        }

        #region Batching

        public void Insert(IEnumerable<FavoriteModel> models)
        {
            // Writes only favorite entities here, without passing products to the product
            // repository as the single Insert does.
            InsertMany(models.Select(m => Converter.Convert(m)));
        }

        public void Update(IEnumerable<FavoriteModel> models)
        {
            UpdateMany(models.Select(m => Converter.Convert(m)));
        }

        #endregion

        public new void Delete(FavoriteModel model)
        {
            Delete(Converter.Convert(model));
        }

        public void Delete(IEnumerable<FavoriteModel> models)
        {
            DeleteMany(models.Select(m => Converter.Convert(m)));
        }

        public void Clear()
        {
            DeleteAll<FavoriteEntity>();
        }

        public void Reset(IEnumerable<FavoriteModel> models)
        {
            var entities = models.Select(m => Converter.Convert(m));
            Reset(entities);
        }
    }
}
