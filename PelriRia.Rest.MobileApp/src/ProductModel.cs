/*
 * Describes a catalogue product as the mobile endpoints return it: text and images, offers and
 * extract, owner names, category and theme ids, vote state and, for audio, a chapter playlist with
 * total duration. It is the item type of favorites, offline and last-viewed entries, shelves,
 * search results and suggestions.
 */
using System;
using System.Collections.Generic;
namespace PelriRia.Rest.MobileApp.Models
{
    public class ProductModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public List<ThumbnailModel> ImageUrls { get; set; }
        public string Author { get; set; }
        public string Narrator { get; set; }
        public List<string> LanguagesIsoCode { get; set; }
        public List<string> Extensions { get; set; }
        public List<ProductOfferModel> Offers { get; set; }
        public ProductExtractModel Extract { get; set; }
        public int Right { get; set; }
        public TimeSpan EstimatedReadTime { get; set; }
        public string OwnerDisplayableUserName { get; set; }
        public string OwnerUserName { get; set; }
        public decimal? RentalPriceByPages { get; set; }
        public int? CategoryId { get; set; }
        public int? ThemeId { get; set; }
        public int? RootThemeId { get; set; }
        public string DocumentProtectionTypeName { get; set; }
        public bool VoteEligibility { get; set; }
        public int VoteValue { get; set; }
        public string VoteCampainLabel { get; set; }
        /// <summary>
        /// A list of chapters, each an AudioChapterModel, ordered by their OrderId values.
        /// </summary>
        public IList<AudioChapterModel> PlaylistModel { get; set; }
        public double TotalDuration { get; set; }
        public int NbParts { get; set; }
        public int NumberOfPages { get; set; }
    }
}
