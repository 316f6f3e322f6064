/*
 * Builds the reader's route table from the services passed in and wraps it in a plain-HTTP config
 * with the given port and logger. It then stops any server recorded in the shared Server state,
 * records the new listener and config there, and starts listening. Any exception from listening
 * reaches the caller, which ReaderViewBase uses to try another port.
 */
using EpubDotNet.Core.Routes.Server;
using EpubDotNet.Core.Services;
using TinyRestStandard.Http;
using TinyRestStandard.Routing;
using TinyRestStandard.TinyRestServer;
using static TinyRestStandard.TinyRestStandard.TinyRestStandard;

namespace EpubDotNet.Core
{
    public static class HttpEpubServer
    {
        //
        // Starts the server serving an epub file
        public static void Run(int port, IReaderEventsHandler readerEventsHandler, IWordCountService wordCountService, ReadingProgressService readingProgressService, IUiInteraction uiInteraction, IEpubBookmarkService epubBookmarkService, ILogger logger)
        {
            var wantedRoutes = Server.getRoutes(readerEventsHandler, wordCountService, readingProgressService, uiInteraction, epubBookmarkService);
            var httpServerConfig = new HttpServerConfig
            {
                Schema = HttpSchema.HTTP,
                Port = port,
                BasePath = null,
                Routes = wantedRoutes,
                Logger = logger
            };
            // Runs before the new listener exists, so the server recorded by an earlier call is
            // stopped before this one replaces it.
            Server.stop();

            var listener = new TinyListener();
            // Listener and config are put on Server before listen is called, so they are already
            // recorded if listening throws.
            Server.listener = listener;
            Server.listenerConf = httpServerConfig;
            listen(httpServerConfig, listener);
        }
    }
}
