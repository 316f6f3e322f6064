/*
 * Two wording choices for the unit shown: page or chapter.
 */
namespace EpubDotNet.Core.Model
{
    public enum Wording
    {
        page,
        chapter
    }
}
