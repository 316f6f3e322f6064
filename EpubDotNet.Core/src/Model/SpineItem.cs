/*
 * Immutable navigation node with an id, display name, content path and child nodes. New takes
 * name, path and id in a different order from the constructor, so positional arguments must follow
 * the order of whichever one is called.
 */
using System;
using System.Collections.Generic;

namespace EpubDotNet.Core.Model
{
    [Serializable]
    public sealed class SpineItem
    {
        public string Id { get; }

        public string Name { get; }

        public string ContentPath { get; }

        public IEnumerable<SpineItem> Items { get; }

        public SpineItem(string id, string name, string contentPath, IEnumerable<SpineItem> items)
        {
            Id = id;
            Name = name;
            ContentPath = contentPath;
            Items = items;
        }

        public static SpineItem New(string name, string path, string id, IEnumerable<SpineItem> spineItems)
        {
            return new SpineItem(id, name, path, spineItems);
        }
    }
}
