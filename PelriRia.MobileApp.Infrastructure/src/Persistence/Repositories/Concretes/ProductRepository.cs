/*
 * Translates between business models (products, product extracts, product rights, editorial
 * entries and shelf push content) and storage entities, using the Find, Update, Insert, Delete and
 * GetAll calls inherited from ModelStorage. A product is written together with its optional
 * extract row. Shelf push content is stored as a header row plus ordered link rows that tie
 * product ids to a shelf id. Extensions and offers are packed into flag enums through the two
 * mapping dictionaries on write and unpacked on read. Three lists cache every product, extract and
 * link row; they fill on first read and reload only in SaveShelpushContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes {
    public class ProductRepository : ModelStorage, IProductRepository {
        /// <summary>
        /// Whole-table snapshots shared by BuilProductModel and FindProductsFormShelfPushId; null
        /// means not yet loaded.
        /// </summary>
        private IList<ProductExtractEntity> _productExtractEntities;
        private IList<ShelfProductLinkEntity> _shelfProductLinkEntities;
        private IList<ProductEntity> _productEntities;
        /// <summary>
        /// Pairs each offer type model with its enum value as an int, so FlagHelpers can merge a
        /// list of offers into one flag value and split it back.
        /// </summary>
        private readonly Dictionary<ProductOfferModel, int> _offersMappings = new Dictionary<ProductOfferModel, int> {
            { new ProductOfferModel { Type = ProductOfferType.Subscription }, (int)ProductOfferType.Subscription },
            { new ProductOfferModel { Type = ProductOfferType.Buy }, (int)ProductOfferType.Buy },
            { new ProductOfferModel { Type = ProductOfferType.Rental }, (int)ProductOfferType.Rental },
            { new ProductOfferModel { Type = ProductOfferType.Loan }, (int)ProductOfferType.Loan }
        };
        /// <summary>
        /// Pairs each extension string with its ProductExtension value, used in both directions
        /// like the offer map.
        /// </summary>
        private readonly Dictionary<string, int> _extensionMappings = new Dictionary<string, int> {
            { "epub", (int)ProductExtension.Epub },
            { "pdf", (int)ProductExtension.Pdf },
            { "mp3", (int)ProductExtension.Mp3 }
        };

        /// <summary>
        /// Each entity type is registered before any query; link rows are created with SQLite.Net's
        /// AutoIncPK flag.
        /// </summary>
        public ProductRepository(IEntitiesStorage storage) : base(storage) {
            storage.RegisterEntityType<ProductEntity>();
            storage.RegisterEntityType<ProductExtractEntity>();
            storage.RegisterEntityType<ShelfProductLinkEntity>(SQLite.Net.Interop.CreateFlags.AutoIncPK);
        }

        /// <summary>
        /// A new converter is built on every read of this property.
        /// </summary>
        public IEntityConverter<ProductEntity, ProductModel> Converter {
            get {
                return new ProductConverter();
            }
        }

        /// <summary>
        /// Any exception while copying is reported and turns into null. Find does not filter these
        /// nulls out, unlike the shelf push Find.
        /// </summary>
        private EditorialModel BuildEditorialModel(EditorialEntity entity) {
            try {
                return new EditorialModel {
                    BackgroundImage = entity.BackgroundImage,
                    FirstImage = entity.FirstImage,
                    FirstLink = entity.FirstLink,
                    Order = entity.Order,
                    SecondImage = entity.SecondImage,
                    SecondLink = entity.SecondLink,
                    TypeId = entity.TypeId
                };
            } catch (Exception ex) {
                PelriRia.MobileApp.Business.Reporting.ErrorReportingUtility.Report(ex);
            }
            return null;
        }

        public IList<EditorialModel> Find(Func<EditorialEntity, bool> predicate) {
            var entities = this.Find<EditorialEntity>(predicate);
            return entities.Select(BuildEditorialModel).ToList();
        }

        public void Insert(ProductRightsModel model) {
            var entity = BuildProductRightsEntity(model);
            Insert(entity);
        }

        /// <summary>
        /// Shared by Insert and Update so both write the same three fields.
        /// </summary>
        private static ProductRightsEntity BuildProductRightsEntity(ProductRightsModel model) {
            return new ProductRightsEntity {
                UserId = model.UserId,
                Level = model.Level,
                ProductId = model.ProductId
            };
        }

        public void Update(ProductRightsModel model) {
            var entity = BuildProductRightsEntity(model);
            Update(entity);
        }

        public IList<ProductRightsModel> Find(Func<ProductRightsEntity, bool> predicate) {
            var entities = Find<ProductRightsEntity>(predicate);
            return entities.Select(e => new ProductRightsModel {
                UserId = e.UserId,
                Level = e.Level,
                ProductId = e.ProductId
            }).ToList();
        }

        /// <summary>
        /// Rebuilds one shelf's product list. Old links for the shelf are deleted first so products
        /// dropped from the list stop showing. Products get Order equal to their list position
        /// through the indexed Select. For example, [A, B, C] gives product and link orders 0, 1
        /// and 2.
        /// </summary>
        public void SaveShelpushContent(IEnumerable<ProductModel> products, Guid shelfPushId) {
            var productsList = products.ToList();
            var productEntities = productsList.Select(BuildProductEntity).ToList();
            // Only products that carry an extract produce an extract row.
            var productExtractEntities = productsList.Where(p => p.Extract != null).Select(p => BuildProductExtractEntity(p.Extract, p.Id)).ToList();
            var currentLinks = Find<ShelfProductLinkEntity>(l => l.ShelfPushContentId.Equals(shelfPushId));
            foreach(var link in currentLinks)
                Delete(link);
            UpdateMany(productEntities);
            UpdateMany(productExtractEntities);
            // One new link per list entry, so a product listed twice gets two links.
            UpdateMany(productsList.Select((p, i) => new ShelfProductLinkEntity {
                ProductId = p.Id,
                ShelfPushContentId = shelfPushId,
                Id = Guid.NewGuid(),
                Order = i
            }));
            // Reloads all three caches so the next FindProductsFormShelfPushId or model build sees
            // the rows just written.
            _shelfProductLinkEntities = GetAll<ShelfProductLinkEntity>();
            _productEntities = GetAll<ProductEntity>();
            _productExtractEntities = GetAll<ProductExtractEntity>();
        }

        /// <summary>
        /// Reads product ids from rights rows, not product rows, one id per rights row, so a
        /// product with rights for several users repeats.
        /// </summary>
        public IEnumerable<int> GetAllProductIds() {
            return Map((ProductRightsEntity p) => p.ProductId);
        }

        private ShelfPushContentEntity BuildShelfPushContentEntity(ShelfPushContentModel model) {
            return new ShelfPushContentEntity {
                ShelfPushId = model.Id,
                Title = model.Title,
                TotalCount = model.TotalCount,
                Order = model.Order
            };
        }

        public void Update(ShelfPushContentModel model) {
            var entity = BuildShelfPushContentEntity(model);
            Update(entity);
        }

        public IList<ShelfPushContentModel> Find(Func<ShelfPushContentEntity, bool> predicate) {
            var entities = this.Find<ShelfPushContentEntity>(predicate);
            return entities.Select(BuildShelfPushContentModel).Where(p => p != null).ToList();
        }

        /// <summary>
        /// Reads links straight from storage rather than the cache, then joins them with their
        /// products and sorts by link order. With links A at order 1 and B at order 0, Products is
        /// [B, A]. A link whose product row is missing drops out of the join. On error the failure
        /// is reported and null is returned, which Find filters out.
        /// </summary>
        private ShelfPushContentModel BuildShelfPushContentModel(ShelfPushContentEntity entity) {
            try {
                var links = this.Find<ShelfProductLinkEntity>(l => l.ShelfPushContentId.Equals(entity.ShelfPushId));
                var ids = links.Select(l => l.ProductId).ToList();
                var products = this.Find<ProductEntity>(p => ids.Contains(p.ProductId));
                var query = from product in products
                            join link in links on product.ProductId equals link.ProductId
                            select new { product, link.Order };
                return new ShelfPushContentModel {
                    Id = entity.ShelfPushId,
                    Title = entity.Title,
                    TotalCount = entity.TotalCount,
                    Order = entity.Order,
                    Products = query.OrderBy(o => o.Order).Select(o => BuilProductModel(o.product)).ToList()
                };
            } catch (Exception ex) {
                PelriRia.MobileApp.Business.Reporting.ErrorReportingUtility.Report(ex);
            }
            return null;
        }

        /// <summary>
        /// Insert and update share one path, since Update writes the row whether or not it already
        /// exists.
        /// </summary>
        public void Insert(ProductModel model) {
            Update(model);
        }

        /// <summary>
        /// The index becomes the stored Order. Callers pass a list position or the existing row's
        /// order.
        /// </summary>
        private ProductEntity BuildProductEntity(ProductModel model, int index) {
            var entity = new ProductEntity {
                ProductId = model.Id,
                Author = model.Author,
                Narrator = model.Narrator,
                Description = model.Description,
                ImageUrl = model.ImageUrl,
                Title = model.Title,
                Order = index,
                EstimatedReadTime=model.EstimatedReadTime,
                OwnerDisplayableUserName=model.OwnerDisplayableUserName,
                OwnerUserName=model.OwnerUserName,
                RentalPrice=model.RentalPrice,
                ThemeId =model.ThemeId,
                RootThemeId = model.RootThemeId,
                CategoryId =model.CategoryId,
                DocumentProtectionTypeName=model.DocumentProtectionTypeName
            };
            // Flags start from 0, so an empty extension list stores no flags.
            entity.Extensions = (ProductExtension)FlagHelpers.TransformToFlags(0, _extensionMappings, model.Extensions);
            // When Offers is null, entity.Offers keeps its default value.
            if (model.Offers != null) {
                entity.Offers = (ProductOfferType)FlagHelpers.TransformToFlags(0, _offersMappings, model.Offers);
            }
            return entity;
        }

        /// <summary>
        /// An existing product keeps its stored Order so a single update does not move it within
        /// its list; a new one gets 0. The cached lists are not refreshed here.
        /// </summary>
        public void Update(ProductModel model) {
            var existing = Find<ProductEntity>(e => e.ProductId == model.Id).FirstOrDefault();
            if (existing != null)
                Update(BuildProductEntity(model, existing.Order));
            else
                Update(BuildProductEntity(model, default(int)));
            // A null extract is skipped inside the called overload, so an existing extract row is
            // left as it was.
            Update(model.Extract, model.Id);
        }

        public void Update(ProductExtractModel model, int productId) {
            if (model == null)
                return;
            Update(BuildProductExtractEntity(model, productId));
        }

        /// <summary>
        /// Keyed by the product id passed in, since the extract model is not shown carrying one.
        /// </summary>
        private ProductExtractEntity BuildProductExtractEntity(ProductExtractModel model, int productId) {
            var entity = new ProductExtractEntity {
                ProductId = productId,
                Extensions = (ProductExtension)FlagHelpers.TransformToFlags(0, _extensionMappings, model.Extensions)
            };
            return entity;
        }

        public IList<ProductModel> Find(Func<ProductEntity, bool> predicate) {
            var entitites = this.Find<ProductEntity>(predicate);
            return entitites.Select(BuilProductModel).ToList();
        }

        /// <summary>
        /// Null comes in for products with no extract row and goes back out unchanged.
        /// </summary>
        private ProductExtractModel BuildProductExtractModel(ProductExtractEntity entity) {
            if (entity == null)
                return null;
            return new ProductExtractModel {
                Extensions = ((int) entity.Extensions).TransformFlagsToModels<string,ProductExtension>(_extensionMappings).ToList()
            };
        }

        private ProductModel BuilProductModel(ProductEntity entity) {

            // Extract rows are loaded once per repository instance and reused for every later
            // model build, and loaded again when shelf content is saved.
            if (_productExtractEntities == null)
                _productExtractEntities = GetAll<ProductExtractEntity>();
                // Takes the first cached extract with this product id; none yields a null Extract.
                var extractEntity = _productExtractEntities.FirstOrDefault(e => e.ProductId == entity.ProductId);
            return new ProductModel {
                Id = entity.ProductId,
                Author = entity.Author,
                Narrator = entity.Narrator,
                Description = entity.Description,
                ImageUrl = entity.ImageUrl,
                Title = entity.Title,
                Extensions = ((int) entity.Extensions).TransformFlagsToModels<string,ProductExtension>(_extensionMappings),
                Offers = ((int) entity.Offers).TransformFlagsToModels<ProductOfferModel, ProductOfferType>(_offersMappings),
                Extract = BuildProductExtractModel(extractEntity),
                EstimatedReadTime=entity.EstimatedReadTime,
                OwnerDisplayableUserName=entity.OwnerDisplayableUserName,
                OwnerUserName=entity.OwnerUserName,
                RentalPrice=entity.RentalPrice,
                ThemeId=entity.ThemeId,
                RootThemeId=entity.RootThemeId,
                CategoryId=entity.CategoryId,
                DocumentProtectionTypeName=entity.DocumentProtectionTypeName

            };
        }

        public IList<ProductModel> All() {
            var entities = All<ProductEntity>();
            return entities.Select(BuilProductModel).ToList();
        }


        /// <summary>
        /// The cast picks the product Find. A bare lambda on ProductId could also bind to the
        /// rights Find, whose entity has a ProductId too. Returns null when no product matches.
        /// </summary>
        public ProductModel GetProductModel(int productId) {
            return ((IModelStorage<ProductModel, ProductEntity>)this).Find(p => p.ProductId == productId).FirstOrDefault();
        }

        /// <summary>
        /// The converter is read once and reused for every model; the entities are enumerated
        /// lazily by InsertMany.
        /// </summary>
        public void Insert(IEnumerable<ProductModel> models) {
            var converter = Converter;
            var entities = models.Select(m => converter.Convert(m));
            InsertMany(entities);

        }

        public void Update(IEnumerable<ProductModel> models) {
            var converter = Converter;
            // The callback stamps each entity's Order with its list position, for example the
            // third model gets 2. ToList runs this once before writing.
            var entities = models.Select((m, i) => converter.Convert(m, entity => entity.Order = i)).ToList();
            UpdateMany(entities);

        }

        public void Delete(ProductModel model) {

            // The model is converted back into an entity, and that entity is what gets deleted.
            Delete(Converter.Convert(model));
        }

        public void Delete(IEnumerable<ProductModel> models) {
            foreach (var model in models)
                Delete(model);
        }

        public void Clear() {

            // Only product rows are removed; extract, link and rights rows stay, and the cached
            // lists keep their old contents.
            DeleteAll<ProductEntity>();
        }

        /// <summary>
        /// Works entirely on the cached lists, so the result reflects storage as of the last load
        /// or SaveShelpushContent. Products linked to the shelf are returned in link order. The
        /// join runs in memory, and the storage argument of the lambda is not used.
        /// </summary>
        public IList<ProductModel> FindProductsFormShelfPushId(Guid id) {
            if (_shelfProductLinkEntities == null)
                _shelfProductLinkEntities = GetAll<ShelfProductLinkEntity>();
            if (_productEntities == null)
                _productEntities = GetAll<ProductEntity>();
           
            return ExecuteQuery(storage => (from product in _productEntities
                    join link in _shelfProductLinkEntities on product.ProductId equals link.ProductId
                    select new { product, link })
                .Where(a => a.link.ShelfPushContentId == id)
                .OrderBy(a => a.link.Order)
                .Select(a => BuilProductModel(a.product)).ToList());
        }

        /// <summary>
        /// The Converter property is read once per model here, so each model gets a fresh
        /// converter; the lazy sequence is handed straight to the base Reset.
        /// </summary>
        public void Reset(IEnumerable<ProductModel> models) {
            var entities = models.Select(m => Converter.Convert(m));
            Reset(entities);

        }
    }
}
