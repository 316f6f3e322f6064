/*
 * Callback that receives a ReadingState when a page is turned.
 */
using EpubDotNet.Core.Data;

namespace EpubDotNet.Core.Services
{
    public interface IReaderEventsHandler
    {
        void OnPageTurned(ReadingState state);
    }
}
