/*
 * One search hit: id, title, description, authors, thumbnails with optional widths, public format
 * extensions and an estimated read time.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.Rest.Models.Products
{
    public class ProductSearchItemOutputModel
    {
        public int Id { get; set; }

        public IEnumerable<string> Authors { get; set; }

        public string Description { get; set; }

        public string Title { get; set; }

        public IEnumerable<ImageUrlOutput> ThumbnailUrls { get; set; }

        public IEnumerable<string> PublicFormatExtensions { get; set; }

        public TimeSpan EstimatedReadTime { get; set; }
    }
}
