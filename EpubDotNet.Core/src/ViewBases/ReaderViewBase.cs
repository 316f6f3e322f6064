/*
 * Base class for platform reader views that show an epub through a local HTTP server. EpubsFolder
 * reads and writes the shared Server state. GetParser parses, or reuses, the book at
 * EpubsFolder/EpubName.epub. StartServer gives Server the folder and password, starts
 * HttpEpubServer on the first port that works and passes the reader page URL to the abstract
 * LoadUrl.
 */
using System;
using System.IO;
using EpubDotNet.Core.Data;
using EpubDotNet.Core.Routes.Server;
using EpubDotNet.Core.Services;
using EpubSharp;
using TinyRestStandard.TinyRestServer;
using WordCountService = EpubDotNet.Core.Services.WordCountService;

namespace EpubDotNet.Core.ViewBases
{
    public abstract class ReaderViewBase<TColor, TView>
    {
        //
        // Starts the epub as a http adress using a local http server running on
        // port 8009, then loads its reader view. Navigation is controlled only
        // via Javascript
        //


        //
        // Projection on the properties server
        public string EpubName { get; set; } = "";

        public string Password { get; set; } = "";

        public string EpubsFolder
        {
            get => Server.EpubsFolder;
            set =>  Server.EpubsFolder = value;
        }

        public EpubBook GetParser()
        {
            // For example, folder "/data" and name "book" give "/data/book.epub". Because the
            // password is part of the key, the same file opened with a different password is
            // parsed again.
            string filePath = Path.Combine(EpubsFolder, EpubName + ".epub");
            return CacheProvider.EpubParserCache.GetOrCreate(
                    new EpubParserCacheKey(filePath, Password),
                    () => EpubReader.Read(filePath, Password, true)
                );
        }

        /// <summary>
        /// Passed to HttpEpubServer.Run twice, as the reader-events handler and as the progress
        /// service.
        /// </summary>
        private readonly ReadingProgressService _progressService;
        private readonly TView _wrappedView;
        private readonly WordCountService _wordCountService;
        private readonly IUiInteraction _uiInteraction;
        private readonly IEpubBookmarkService _epubBookmarkService;

        public ReaderViewBase(ReadingProgressService progressService, TView wrappedView, WordCountService wordCountService, IUiInteraction uiInteraction, IEpubBookmarkService epubBookmarkService)
        {
            _progressService = progressService;
            _wrappedView = wrappedView;
            _wordCountService = wordCountService;
            _uiInteraction = uiInteraction;
            _epubBookmarkService = epubBookmarkService;
        }

        public void SetMaxScreenWidth(int w)
        {
            Server.maxScreenWidth = w;
        }

        public void StopServer()
        {
            Server.stop();
        }

        public void RestartServer()
        {
            Server.restart();
        }

        public void StartServer(int productId, UserSettings settings)
        {
            Server.EpubsFolder = EpubsFolder;
            Server.setPassword(EpubName, Password);

            // Port 8009 is tried first. A null result means every attempt failed.
            var p = startServer(8009, 1);
            if (p != null)
            {
                // EpubName is percent-escaped; for example, "My Book" becomes "My%20Book". The
                // settings query string is appended directly after it.
                var link = $"http://localhost:{p.Value}/reader.html?epub={Uri.EscapeDataString(EpubName)}{settings.getQueryString}&productId={productId}";
                LoadUrl(link);
            }
            else
            {
                throw new Exception("Cannot stard epub server");
            }
        }


        //
        // Checks if local port is available and start the epub server
        // Otherwise go to the next port
        private int? startServer(int port, int index)
        {
            // Each failed attempt raises the port by 1000 times the attempt index, giving 8009,
            // 9009, 11009, 14009 and so on, for at most 15 tries. From the twelfth try the number
            // is above 65535. Any exception counts as a failure, and each Run call stops the
            // previous server first.
            try
            {
                var consoleLogger = new ConsoleLogger();
                HttpEpubServer.Run(port, _progressService, _wordCountService, _progressService, _uiInteraction, _epubBookmarkService, consoleLogger);
                return port;
            }
            catch
            {
                if (index < 15)
                {
                    var t = port + index * 1000;
                    return startServer(t, index + 1);
                }
                else
                {
                    return null;
                }
            }
        }

        //
        // Runs Javascript code within the web view context
        public abstract void EvaluateJavascript(string script);

        /// <summary>
        /// Receives the localhost reader URL built by StartServer.
        /// </summary>
        public abstract void LoadUrl(string url);

        public abstract string ToHtmlRGB(TColor color);
    }
}
