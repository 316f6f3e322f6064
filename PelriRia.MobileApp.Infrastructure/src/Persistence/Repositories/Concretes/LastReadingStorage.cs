/*
 * Stores each user's last-read products through the inherited ModelStorage helpers and rebuilds
 * LastViewModel objects by joining reading rows with product and extract rows. Single Insert and
 * Update also write the attached product through the injected product repository, so the reading
 * and its product are saved together. Find and FindById look up each product separately and drop
 * readings whose product is missing. GetUserLastReadings, All and
 * GetUserLastAudioReadingsForDelete instead run one joined query inside ExecuteQuery. Update and
 * UpdateIntegrated hold a lock shared by all instances around their find-then-write steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.LastViews;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class LastReadingStorage : ModelStorage, ILastReadingRepository
    {
        private readonly IProductRepository productStorage;
        /// <summary>
        /// Static, so every LastReadingStorage instance locks on the same object, and two
        /// concurrent Update or UpdateIntegrated calls cannot both miss the row and both insert it.
        /// </summary>
        private static readonly object locker = new object();
        private readonly LastReadingConverter converter;

        public LastReadingStorage(IEntitiesStorage storage, IProductRepository productStorage) : base(storage)
        {
            this.productStorage = productStorage;
            converter = new LastReadingConverter();
            storage.RegisterEntityType<LastReadingEntity>();
        }

        public void Delete(int productId)
        {
            // Matches on product id only, so when several users have read the same product only
            // the first matching row is removed; with no match nothing is deleted.
            var row = Find<LastReadingEntity>(p => p.ProductId == productId).FirstOrDefault();
            if (row == null) return;
            DeleteKey<LastReadingEntity>(row.Id);
        }

        public IEntityConverter<LastReadingEntity, LastViewModel> Converter => converter;

        private ProductExtractConverter ExtractConverter
        {
            get { return new ProductExtractConverter(); }
        }

        private ProductConverter ProductConverter
        {
            get { return new ProductConverter(); }
        }

        public void Insert(LastViewModel model)
        {
            Insert(new LastReadingEntity()
            {
                ProductId = model.Product.Id,
                ViewDate = model.ViewDate,
                UserId = model.UserId,
                Integrated = model.Integrated,
            });
            // The product is written after the reading row, so a later Find can resolve it; Find
            // drops readings whose product lookup returns null.
            productStorage.Insert(model.Product);
        }

        public void Update(LastViewModel model)
        {
            lock (locker)
            {
                // The key is product id plus user id, so each user has one reading per product. On
                // a hit only ViewDate is copied and the stored Integrated flag is kept; on a miss
                // the whole model goes through Insert, which also inserts the product.
                var readingEntity = Find<LastReadingEntity>(e => e.ProductId == model.Product.Id && e.UserId == model.UserId).FirstOrDefault();
                if (readingEntity != null)
                {
                    readingEntity.ViewDate = model.ViewDate;
                    Update(readingEntity);
                }
                else Insert(model);
                // Runs in both branches, so after a miss the product is written twice, first by
                // Insert and then here.
                productStorage.Update(model.Product);
            }
        }

        public void UpdateIntegrated(LastViewModel model)
        {
            lock (locker)
            {
                // Same key as Update, but only Integrated is copied on a hit, and the product is
                // written only when the miss path inserts it.
                var readingEntity = Find<LastReadingEntity>(e => e.ProductId == model.Product.Id && e.UserId == model.UserId).FirstOrDefault();
                if (readingEntity != null)
                {
                    readingEntity.Integrated = model.Integrated;
                    Update(readingEntity);
                }
                else Insert(model);
            }
        }

        public IList<LastViewModel> Find(Func<LastReadingEntity, bool> predicate)
        {
            // BuildViewModel runs one product lookup for each matching reading; readings whose
            // product is not found are dropped rather than returned with a null Product, and
            // IsInFavorite stays at its default.
            var models = Find<LastReadingEntity>(predicate).Select(BuildViewModel);
            return models.Where(f => f.Product != null).ToList();
        }
        public IList<LastViewModel> FindById(params int[] ids)
        {
            // The ids are product ids, not reading row ids: FindById(5, 9) returns every user's
            // reading of product 5 or 9, and an empty ids array gives an empty list.
            return Find(e => ids.Contains(e.ProductId)).ToList();
        }

        public IList<LastViewModel> GetUserLastReadings(int userId)
        {
            var result = ExecuteQuery(storage =>
            {
                // The inner join drops readings without a product row. The left join with extracts
                // keeps products that have no extract and passes a null extract to CreateProduct.
                // IsInFavorite is always false here.
                var query =
                    from read in storage.Query<LastReadingEntity>()
                    join prod in storage.Query<ProductEntity>() on read.ProductId equals prod.ProductId
                    join extract in storage.Query<ProductExtractEntity>() on prod.ProductId equals extract.ProductId into i
                    from extract in i.DefaultIfEmpty()
                    where read.UserId == userId
                    select new LastViewModel()
                    {
                        Product = CreateProduct(prod, extract),
                        UserId = read.UserId,
                        Integrated = read.Integrated,
                        IsInFavorite = false,
                        ViewDate = read.ViewDate
                    };
                return query.ToList();
            });
            return result;
        }

        /// <summary>
        /// The extract is null when the left join found none; the converted extract is attached
        /// through the callback given to ProductConverter.
        /// </summary>
        private ProductModel CreateProduct(ProductEntity productEntity, ProductExtractEntity extract)
        {
            var extractModel = ExtractConverter.Convert(extract);
            return ProductConverter.Convert(productEntity, model => model.Extract = extractModel);
        }

        public IList<LastViewModel> All()
        {
            // Favorites are loaded once before the query, and each row is matched against this
            // list by product id alone, not by user.
            var favorites = GetAll<FavoriteEntity>().ToList();
            var result = ExecuteQuery(storage =>
            {
                var reads =
                    (from read in storage.Query<LastReadingEntity>()
                     join prod in storage.Query<ProductEntity>() on read.ProductId equals prod.ProductId
                     join extract in storage.Query<ProductExtractEntity>() on prod.ProductId equals extract.ProductId into j
                     select new { read, prod, j });

                // Flattening the group join this way means a product with two extracts yields two
                // view models, and a product with none yields one with a null extract.
                var query =
                    from a in reads
                    from extract in a.j.DefaultIfEmpty()
                    select new LastViewModel()
                    {
                        Product = CreateProduct(a.prod, extract),
                        UserId = a.read.UserId,
                        Integrated = a.read.Integrated,
                        IsInFavorite = favorites.Any(f => f.ProductId == a.read.ProductId),
                        ViewDate = a.read.ViewDate
                    };
                return query.ToList();
            });
            return result;
        }

        private LastViewModel BuildViewModel(LastReadingEntity entity)
        {
            var product = productStorage.Find(p => p.ProductId == entity.ProductId).FirstOrDefault();
            return new LastViewModel()
            {
                ViewDate = entity.ViewDate,
                Product = product,
                UserId = entity.UserId,
                Integrated = entity.Integrated
            };
        }

        public void Insert(IEnumerable<LastViewModel> models)
        {
            // Unlike the single Insert, the bulk path converts only the reading and does not write
            // the products.
            InsertMany(models.Select(m => Converter.Convert(m)));
        }

        public void Update(IEnumerable<LastViewModel> models)
        {
            UpdateMany(models.Select(m => Converter.Convert(m)));
        }

        public void Delete(LastViewModel model)
        {
            var entity = Find<LastReadingEntity>(e => e.ProductId == model.Product.Id && e.UserId == model.UserId).FirstOrDefault();
            Delete(entity);
        }

        public void Delete(IEnumerable<LastViewModel> models)
        {
            // Each model runs its own lookup on product id plus user id before the batch delete.
            DeleteMany(models.Select(m => Find<LastReadingEntity>(e => e.ProductId == m.Product.Id && e.UserId == m.UserId).FirstOrDefault()));
        }

        public void Clear()
        {
            DeleteAll<LastReadingEntity>();
        }
        public void Reset(IEnumerable<LastViewModel> models)
        {
            // Select is lazy, so the models are converted only when the base Reset enumerates the
            // sequence.
            var entities = models.Select(m => Converter.Convert(m));
            Reset(entities);
        }

        public IList<LastViewModel> GetUserLastAudioReadingsForDelete(int userId)
        {
            var result = ExecuteQuery(storage =>
            {
                // The cutoff compares calendar dates only: if today is the 10th, the cutoff is the
                // 7th, so readings dated the 6th or earlier are returned and readings from the 7th
                // onward are left out.
                var query =
                    from read in storage.Query<LastReadingEntity>()
                    join prod in storage.Query<ProductEntity>() on read.ProductId equals prod.ProductId
                    join extract in storage.Query<ProductExtractEntity>() on prod.ProductId equals extract.ProductId into i
                    from extract in i.DefaultIfEmpty()
                    where read.UserId == userId && read.ViewDate.Date < DateTime.Now.AddDays(-3).Date
                    select new LastViewModel()
                    {
                        Product = CreateProduct(prod, extract),
                        UserId = read.UserId,
                        Integrated = read.Integrated,
                        IsInFavorite = false,
                        ViewDate = read.ViewDate
                    };
                // A product qualifies when any entry in Extensions equals "mp3" exactly; the
                // comparison is case-sensitive, so "MP3" does not match.
                return query.Where(prod => prod.Product.Extensions.Any(ex => ex == "mp3")).ToList();
            });
            return result;
        }
    }
}
