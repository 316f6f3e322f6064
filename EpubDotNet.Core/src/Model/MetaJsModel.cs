/*
 * JSON model of book metadata and rendition settings, using snake_case keys. OptIn serialization
 * reads and writes only members marked with JsonProperty, and here that is every property.
 * PackageJsModel.From fills it from an OPF document.
 */
using System;
using Newtonsoft.Json;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public sealed class MetaJsModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// EpubVersion is a decimal, but From sets it from an int cast of the OPF version, so in
        /// that case it holds a whole number.
        /// </summary>
        [JsonProperty("epub_version")]
        public decimal EpubVersion { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("author")]
        public string Author { get; set; }

        [JsonProperty("publisher")]
        public string Publisher { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("rights")]
        public string Rights { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        /// <summary>
        /// This is a DateTime, not a nullable one. From stores DateTime.MinValue here when the
        /// first OPF date is missing or cannot be parsed.
        /// </summary>
        [JsonProperty("pubdate")]
        public DateTime PublicationDate { get; set; }

        /// <summary>
        /// From assigns the same value as the publication date.
        /// </summary>
        [JsonProperty("modified_date")]
        public DateTime ModifiedDate { get; set; }

        [JsonProperty("layout")]
        public string Layout { get; set; }

        [JsonProperty("spread")]
        public string Spread { get; set; }

        [JsonProperty("orientation")]
        public string Orientation { get; set; }

        /// <summary>
        /// From copies the spine's toc reference into this field.
        /// </summary>
        [JsonProperty("ncx")]
        public string Ncx { get; set; }

        /// <summary>
        /// From sets PageProgDir and Description to empty strings rather than reading them from the
        /// OPF.
        /// </summary>
        [JsonProperty("page_prog_dir")]
        public string PageProgDir { get; set; }

        /// <summary>
        /// Holds the text of the media:active-class meta property, or null when the OPF has none.
        /// </summary>
        [JsonProperty("active_class")]
        public string ActiveClass { get; set; }

        /// <summary>
        /// Sets every field. Here modifiedDate is passed on its own, unlike in From, which copies
        /// the publication date into it.
        /// </summary>
        public MetaJsModel(string id, decimal epubVersion, string title, string author, string publisher,
            string description, string rights, string language, DateTime publicationDate, DateTime modifiedDate,
            string layout, string spread, string orientation, string ncx, string pageProgDir, string activeClass)
        {
            Id = id;
            EpubVersion = epubVersion;
            Title = title;
            Author = author;
            Publisher = publisher;
            Description = description;
            Rights = rights;
            Language = language;
            PublicationDate = publicationDate;
            ModifiedDate = modifiedDate;
            Layout = layout;
            Spread = spread;
            Orientation = orientation;
            Ncx = ncx;
            PageProgDir = pageProgDir;
            ActiveClass = activeClass;
        }

        /// <summary>
        /// Used by From's object initializer. It leaves strings null and dates at
        /// DateTime.MinValue.
        /// </summary>
        public MetaJsModel()
        {
        }
    }
}
