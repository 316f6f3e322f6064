/*
 * Holds a catalog product for views, with the displayed text fields and download progress set
 * through SetProperty, and plain properties for formats, offers, pricing and protection data.
 * Equality and hashing cover identity, display text, owner, formats and offers, and ignore the
 * order of formats and offers. The extension class derives decisions from the same data: which
 * format to open by default, whether the product is free or only for sale, and whether its
 * protection type allows reading.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.MobileApp.Business.Products.RemoteModels;
using PelriRia.MobileApp.Business.Shared;

namespace PelriRia.MobileApp.Business.Products
{
    public class ProductModel : BindableModel
    {
        private int _numerOfPages;
        private string _title;
        private string _description;
        private string _imageUrl;
        private string _author;
        private string _narrator;
        private string _languageCode;
        private float _downloadProgress;

        public int Id { get; set; }
        public int NumberOfPages { get => _numerOfPages; set => SetProperty(ref _numerOfPages, value); }
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public string ImageUrl { get => _imageUrl; set => SetProperty(ref _imageUrl, value); }
        public string Author { get => _author; set => SetProperty(ref _author, value); }
        public string Narrator { get => _narrator; set => SetProperty(ref _narrator, value); }
        public string LanguageCode { get => _languageCode; set => SetProperty(ref _languageCode, value); }
        public IEnumerable<AudioChapterModel> ChaptersList { get; set; }
        /// <summary>
        /// formats (pdf, mp3...)
        /// </summary>
        public IEnumerable<string> Extensions { get; set; }
        /// <summary>
        /// prices
        /// </summary>
        public IEnumerable<ProductOfferModel> Offers { get; set; }

        public ProductExtractModel Extract { get; set; }
        public TimeSpan EstimatedReadTime { get; set; }
        public TimeSpan AudioBookDuration { get; set; }
        public string OwnerDisplayableUserName { get; set; }
        public string OwnerUserName { get; set; }
        public decimal? RentalPrice { get; set; }
        public int? CategoryId { get; set; }
        public int? ThemeId { get; set; }
        public int? RootThemeId { get; set; }
        /// <summary>
        /// Adobe DRM BU ...
        /// </summary>
        public string DocumentProtectionTypeName { get; set; }
        public List<string> LanguagesIsoCode { get; set; }

        // we have to avoid serialization of this property
        [JsonIgnore]
        public float PercentageDownloadProgress
        {
            // Newtonsoft skips this property, so a model rebuilt from JSON starts with zero
            // progress.
            get => _downloadProgress;
            set => SetProperty(ref _downloadProgress, value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // The check is on the exact type, so a subclass instance never equals a ProductModel,
            // even with identical fields.
            if (obj.GetType() != typeof(ProductModel))
                return false;

            var target = (ProductModel)obj;
            // Only the listed fields are compared; Narrator, LanguageCode, page count, prices and
            // the rest are ignored. Extensions and Offers are sorted first, so their order does
            // not matter, but duplicates do: ["pdf","pdf"] differs from ["pdf"]. Offers compare by
            // Type through ProductOfferModel.Equals.
            return Id == target.Id
                && Title == target.Title
                && Description == target.Description
                && ImageUrl == target.ImageUrl
                && Author == target.Author
                && OwnerDisplayableUserName == target.OwnerDisplayableUserName
                && OwnerUserName == target.OwnerUserName
                && Extensions.OrderBy(e => e).SequenceEqual(target.Extensions.OrderBy(e => e))
                && Offers.OrderBy(o => o.Type).SequenceEqual(target.Offers.OrderBy(o => o.Type));
        }

        /// <summary>
        /// Combines fields with XOR; the list terms combine their element hashes regardless of
        /// order, so two equal models holding separate lists hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // The owner names that Equals compares are left out, and equal models still hash alike
            // because every hashed field is also compared. Duplicates cancel under XOR, so
            // ["pdf","pdf"] contributes 0.
            return
                Id.GetHashCode()
                ^ (Title?.GetHashCode() ?? 0)
                ^ (Description?.GetHashCode() ?? 0)
                ^ (ImageUrl?.GetHashCode() ?? 0)
                ^ (Author?.GetHashCode() ?? 0)
                ^ (Extensions?.Aggregate(0, (h, e) => h ^ (e?.GetHashCode() ?? 0)) ?? 0)
                ^ (Offers?.Aggregate(0, (h, o) => h ^ (o?.GetHashCode() ?? 0)) ?? 0);
        }
    }

    public static class ProductModelExtensions
    {
        /// <summary>
        /// Picks the format to open by priority: epub, then pdf, then mp3. For example, extensions
        /// ["mp3","pdf"] yield Pdf, and a list with none of the three yields Unknown.
        /// </summary>
        public static ProductExtension GetDefalultExtension(this ProductModel product)
        {
            if (product.HasEpub())
                return ProductExtension.Epub;
            if (product.HasPdf())
                return ProductExtension.Pdf;
            if (product.HasMp3())
                return ProductExtension.Mp3;
            return ProductExtension.Unknown;
        }

        public static bool HasEpub(this ProductModel product) => product.Extensions.HasEpub();

        /// <summary>
        /// This is an exact, case-sensitive match, so "EPUB" is not found; the pdf and mp3 checks
        /// below behave the same way.
        /// </summary>
        public static bool HasEpub(this IEnumerable<string> extensions)
        {
            return extensions.Contains("epub");
        }

        public static bool HasPdf(this ProductModel product) => product.Extensions.HasPdf();

        public static bool HasPdf(this IEnumerable<string> extensions)
        {
            return extensions.Contains("pdf");
        }

        public static bool HasMp3(this ProductModel product) => product.Extensions.HasMp3();

        public static bool HasMp3(this IEnumerable<string> extensions)
        {
            return extensions.Contains("mp3");
        }

        /// <summary>
        /// True only with exactly one offer whose type is Free; a Free offer alongside a Buy offer
        /// gives false.
        /// </summary>
        public static bool IsFree(this ProductModel product)
        {
            if (product == null || product.Offers == null)
                return false;
            if (product.Offers.Count() != 1)
                return false;
            return product.Offers.Single().Type == ProductOfferType.Free;
        }

        public static bool IsOnlyBuyable(this ProductModel product)
        {
            // When Offers is null, the lifted comparison null != 1 is true, so this returns false,
            // as in the empty and multi-offer cases.
            if (product == null || product.Offers?.Count() != 1)
                return false;
            return product.Offers.Single().Type == ProductOfferType.Buy;

        }

        /// <summary>
        /// PDFs without DRM or epub no DRM or with Readium DRM
        /// </summary>
        public static bool HasGoodDrmForRead(this ProductModel product)
        {
            // A null product or a blank protection name counts as readable.
            if (string.IsNullOrWhiteSpace(product?.DocumentProtectionTypeName))
                return true;

            // Contains Adobe DRM
            return !product.DocumentProtectionTypeName.ToLower().Contains("adobedrm");
        }
    }
}
