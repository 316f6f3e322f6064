/*
 * Generic cache contract: check for a key, read an item, store an item.
 */
namespace EpubDotNet.Core.Services
{
    public interface ICache<k, t>
    {
        bool Contains(k key);

        t Get(k key);

        void Set(k key, t item);
    }
}
