/*
 * Returns a WordCountItem for an epub, given as a string, together with a password.
 */
using EpubSharp;

namespace EpubDotNet.Core.Services
{
    public interface IWordCountService
    {
        WordCountItem GetWordCount(string epub, string password);
    }
}
