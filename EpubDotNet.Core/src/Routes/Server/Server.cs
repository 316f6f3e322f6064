/*
 * Serves EPUB books over HTTP to a browser-based reader. getRoutes stores the injected event,
 * progress, UI and bookmark services in static properties and returns GET, POST and DELETE route
 * tables whose handlers are the static delegates below. Book routes turn a book name into a file
 * under EpubsFolder through inEpubsFolder and look up its password. They then either parse the
 * archive through the cached parseEpub or stream one entry out of the zip. Three shared statics
 * (lastEpubExtracted, epubOptimized, optimizedData) record which book's optimized-image table is
 * loaded, so image requests for that book can be answered from the table instead of the archive.
 */
using Ionic.Zip;
using EpubDotNet.Core.Helpers;
using EpubDotNet.Core.Model;
using EpubDotNet.Core.Routes.Events;
using EpubDotNet.Core.Services;
using EpubSharp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TinyRestStandard.Http;
using TinyRestStandard.Routing;
using TinyRestStandard.TinyRestServer;
using static EpubDotNet.Core.Helpers.Helpers;
using static TinyRestStandard.Routing.Routing;
using static TinyRestStandard.TinyRestStandard.TinyRestStandard;

namespace EpubDotNet.Core.Routes.Server
{
    public static class Server
    {
        /// <summary>
        /// Passed to text replies for the ok, not-found and error answers of several routes.
        /// </summary>
        public static ILogger logger { get; } = new ConsoleLogger();

        /// <summary>
        /// Keyed by the book name without the ".epub" extension, the same string that appears in
        /// the route URLs.
        /// </summary>
        public static IDictionary<string, string> Passwords { get; } = new Dictionary<string, string>();

        /// <summary>
        /// A relative folder resolves against the process working directory when inEpubsFolder
        /// calls Path.GetFullPath.
        /// </summary>
        public static string EpubsFolder { get; set; } = "www/ebooks";

        public static int maxScreenWidth { get; set; } = 500;

        /// <summary>
        /// Starts empty, so the first request that names any book makes
        /// checkExtractOptimizedDataRequired evaluate that book.
        /// </summary>
        public static string lastEpubExtracted { get; private set; } = "";

        /// <summary>
        /// True only after the last book checked was found not pre-paginated and found to contain
        /// the optimized table.
        /// </summary>
        public static bool epubOptimized { get; private set; } = false;

        /// <summary>
        /// Maps in-archive paths such as "/OEBPS/images/a.jpg" to the value handed to
        /// EmptyImgHttpReply. It is not cleared when a later book is not optimized, so readers also
        /// test epubOptimized, as routeEpubRessources does.
        /// </summary>
        public static Dictionary<string, string> optimizedData { get; set; } = null;

        public static ITinyHttpListener listener { get; set; } = null;

        /// <summary>
        /// restart only acts when this configuration has been set.
        /// </summary>
        public static HttpServerConfig listenerConf { get; set; } = null;

        /// <summary>
        /// The service properties below stay null until getRoutes assigns them.
        /// </summary>
        public static IReaderEventsHandler eventsHandler { get; private set; } = null;

        public static ReadingProgressService progressService { get; private set; } = null;
        public static IEpubBookmarkService bookmarkService { get; private set; } = null;
        public static IUiInteraction uiInteraction { get; private set; } = null;

        /// <summary>
        /// Matching is case-sensitive and by suffix, so "cover.JPG" and "scan.tif" are not treated
        /// as images.
        /// </summary>
        static string[] isImgExtensions = new string[] { ".gif", ".jpg", ".jpeg", ".png", ".tiff" };

        public static bool IsImg(string path) => isImgExtensions.Any(x => path.EndsWith(x));

        public static void SetEpubsFolder(string epubsFolder)
        {
            EpubsFolder = epubsFolder;
        }

        /// <summary>
        /// Returns null when the book has no entry; a stored entry may still hold a null or empty
        /// password.
        /// </summary>
        public static Tuple<string, string> getPasswordItem(string epub)
        {
            if (Passwords.ContainsKey(epub))
            {
                return new Tuple<string, string>(epub, Passwords[epub]);
            }

            return null;
        }

        /// <summary>
        /// Folds a missing entry and an empty password into null, which extractOptimizedData reads
        /// as "extract without a password".
        /// </summary>
        public static string getPassword(string epub)
        {
            var pass = getPasswordItem(epub);
            if (pass != null && !string.IsNullOrEmpty(pass.Item2))
            {
                return pass.Item2;
            }

            return null;
        }

        /// <summary>
        /// First write wins: after setPassword("a", "x"), a later setPassword("a", "y") returns
        /// without change and "x" stays.
        /// </summary>
        public static void setPassword(string epub, string pass)
        {
            var curPass = getPasswordItem(epub);
            if (curPass != null)
            {
                return;
            }

            Passwords.Add(epub, pass);
        }

        private static Func<TinyRestRequest<string>, ITinyHttpReply> routeHomeFunc = r =>
        {
            allowCrossOrigin(r.Response);
            return text("Home", null);
        };

        /// <summary>
        /// The reader loads /__optimized/img.js?epub=name as a script, and the reply defines the JS
        /// global OptimizedEpub. As a side effect, it loads the book's image table into
        /// optimizedData when the book has one. Without an epub query, lastEpubExtracted is left as
        /// it was and epubOptimized becomes false.
        /// </summary>
        private static Func<TinyRestRequest<string>, ITinyHttpReply> routeOptimizedImgFunc = r =>
        {
            allowCrossOrigin(r.Response);

            var epub = getVal("epub", r.Request.QueryString);
            if (!string.IsNullOrEmpty(epub))
            {
                // Pre-paginated books return before the zip is opened, and lastEpubExtracted is
                // not updated on this branch.
                if (parseEpub(epub).IsPrePaginated())
                {
                    epubOptimized = false;
                    return text($"var OptimizedEpub = false;", null);
                }

                // inEpubsFolder throws UnauthorizedAccessException when the name leaves the
                // folder, for example "../x".
                var fp = inEpubsFolder(op_DivideGreater(EpubsFolder, epub + ".epub"));
                epubOptimized = isOptimizedEpub(fp);
                lastEpubExtracted = epub;
                if (epubOptimized)
                {
                    var password = getPassword(epub);
                    var path = "/__optimized/img.js";
                    extractOptimizedData(fp, path, password);
                    return text($"var OptimizedEpub = true;", null);
                }
                epubOptimized = false;
                return text($"var OptimizedEpub = false;", null);
            }

            epubOptimized = false;
            return text($"var OptimizedEpub = false;", null);
        };

        /// <summary>
        /// Serves /epub/__optimized/{book}/{path} by mapping the path under OEBPS. For book "b" and
        /// path "img%20a.png", it reads "/OEBPS/img a.png" from "b.epub".
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, Tuple<string, string>, ITinyHttpReply> routeRessourceOptimized = (_, rs, tupledArg) =>
        {
            var epub = tupledArg.Item1;
            var path = tupledArg.Item2;
            allowCrossOrigin(rs);
            // Forward slashes in the book name become backslashes before the file path is built.
            var fp = inEpubsFolder(op_DivideGreater(EpubsFolder, epub.Replace("/", "\\") + ".epub"));
            var password = getPassword(epub);
            var pathInEpub = $"/OEBPS{Uri.UnescapeDataString(ensureStartsWith("/", path))}";

            // Runs before the reply is built, so switching to a different book refreshes the
            // shared optimized state first.
            checkExtractOptimizedDataRequired(epub, fp, pathInEpub, password);

            return new ZippedContentHttpReply(fp, pathInEpub, password, 6000);
        };

        /// <summary>
        /// General resource route for /epub/{book}/{path}, with the same path mapping as
        /// routeRessourceOptimized.
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, Tuple<string, string>, ITinyHttpReply> routeEpubRessources = (_, rs, tupledArg) =>
        {
            var epub = tupledArg.Item1;
            var path = tupledArg.Item2;
            allowCrossOrigin(rs);
            var fp = inEpubsFolder(op_DivideGreater(EpubsFolder, epub.Replace("/", "\\") + ".epub"));
            var password = getPassword(epub);
            var pathInEpub = $"/OEBPS{Uri.UnescapeDataString(ensureStartsWith("/", path))}";

            var isImg = IsImg(pathInEpub);
            checkExtractOptimizedDataRequired(epub, fp, pathInEpub, password);
            // An image is answered from the table only when the current state is optimized and the
            // table holds a non-null value for that exact path. The null test on optimizedData
            // comes before ContainsKey so a never-loaded table cannot throw. Everything else is
            // streamed from the archive.
            if (isImg && epubOptimized && optimizedData != null && optimizedData.ContainsKey(pathInEpub) && optimizedData[pathInEpub] != null)
            {
                return new EmptyImgHttpReply(optimizedData[pathInEpub]);
            }

            return new ZippedContentHttpReply(fp, pathInEpub, password, 6000);
        };

        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeEpubTitle = (_, rs, epub) =>
        {
            allowCrossOrigin(rs);
            return text(parseEpub(epub).Title, null);
        };

        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeEpubSummary = (_, rs, epub) =>
        {
            allowCrossOrigin(rs);
            return json(parseEpub(epub).GetTocLinks());
        };

        /// <summary>
        /// Builds the package JSON the reader starts from, combining the book name with the "/epub"
        /// prefix that routeEpubRessources is registered under.
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeEpubParsePackage = (rq, rs, epub) =>
        {
            allowCrossOrigin(rs);
            var path = "/epub";
            var epubBook = parseEpub(epub);
            var spines = SpineItemJsModel.ParseList(epubBook.Spine(), epubBook.Format.Opf.Manifest, op_DivideGreaterGreater(path, epub));
            var isPreformatted = epubBook.IsPrePaginated();
            var package = PackageJsModel.From(epubBook.Format.Opf, op_DivideGreaterGreater(path, epub), isPreformatted);

            // The reply swaps in a SpineJsModel built from the parsed spine list; every other
            // package field is copied as is.
            return json(new PackageJsModel(package.Meta, new SpineJsModel(spines), package.Manifest,
                package.RenditionFlow, package.RenditionLayout, package.RenditionOrientation, package.RenditionSpread,
                package.RenditionViewport));
        };

        /// <summary>
        /// Returns navigation items built from the spine and the table of contents, resolved
        /// against the OPF manifest.
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeEpubToc = (_, rs, epub) =>
        {
            allowCrossOrigin(rs);
            var epubBook = parseEpub(epub);
            var spine = new Spine(epubBook.Spine(), new TableOfContent(epubBook.TableOfContents));
            if (spine != null)
            {
                return json(spine.NavigationItems(epubBook.Format.Opf.Manifest));
            }

            return text("not found", logger);
        };

        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeEpubSpines = (rq, rs, epub) =>
        {
            allowCrossOrigin(rs);
            var epubBook = parseEpub(epub);
            var spine = new Spine(epubBook.Spine(), new TableOfContent(epubBook.TableOfContents));
            if (spine != null)
            {
                return json(spine.Spines(epubBook.Format.Opf.Manifest));
            }

            return text("not found", logger);
        };

        /// <summary>
        /// Factory that captures the word-count service given to getRoutes. A null count is
        /// answered with the text "parsing failed".
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeEpubCountWords(IWordCountService wordCountService) => (_, rs, epub) =>
        {
            allowCrossOrigin(rs);
            var wordCount = getWordCount(wordCountService, epub);
            if (wordCount != null)
            {
                return json(wordCount);
            }

            return text("parsing failed", logger);
        };

        /// <summary>
        /// Produces the same spine list as routeEpubSpines for the given book.
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeWordsCount = (rq, rs, epub) =>
        {
            allowCrossOrigin(rs);
            var epubBook = parseEpub(epub);
            var spine = new Spine(epubBook.Spine(), new TableOfContent(epubBook.TableOfContents));
            if (spine != null)
            {
                return json(spine.Spines(epubBook.Format.Opf.Manifest));
            }

            return text("not found", logger);
        };

        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeReadium = (rq, rs, p) =>
        {
            allowCrossOrigin(rs);
            // getEmbeddedResource keeps only the last path segment, so "readium/js/reader.js" is
            // looked up as the manifest resource "reader.js". GetManifestResourceStream returns
            // null when no resource has that name.
            var s = getEmbeddedResource($"readium/{p}");
            return new StreamHttpReply("text/javascript", s);
        };

        /// <summary>
        /// Answers "ok" whether or not a UI handler is registered.
        /// </summary>
        private static Func<TinyRestRequest<string>, ITinyHttpReply> routeUiReadiumMenuOpened = r =>
        {
            allowCrossOrigin(r.Response);
            if (uiInteraction != null)
            {
                uiInteraction.OnMenuOpened();
            }
            return text("ok", logger);
        };

        private static Func<TinyRestRequest<string>, ITinyHttpReply> routeUiReadiumMenuClosed = r =>
        {
            allowCrossOrigin(r.Response);
            if (uiInteraction != null)
            {
                uiInteraction.OnMenuClosed();
            }
            return text("ok", logger);
        };

        private static Func<TinyRestRequest<string>, ITinyHttpReply> routeUiReadiumClosedBook = r =>
        {
            allowCrossOrigin(r.Response);
            if (uiInteraction != null)
            {
                uiInteraction.CloseBook();
            }
            return text("ok", logger);
        };

        /// <summary>
        /// n is the raw path segment after /notify/, passed on unchanged.
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeUiReadiumNotify = (rq, rs, n) =>
        {
            if (uiInteraction != null)
            {
                uiInteraction.Notify(n);
            }

            return text("ok", logger);
        };

        /// <summary>
        /// Registered last among the GET patterns as the catch-all "/{0}". It serves reader UI
        /// files from the packaged "UI/HtmlReaderUi.nupkg" archive, with the path forced to start
        /// with "/".
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeEpubServeHtmlReaderUiRessources = (rq, response, path) =>
        {
            allowCrossOrigin(response);
            var p = ensureStartsWith("/", path);

            return new ZippedResourceHttpReply("UI/HtmlReaderUi.nupkg", p, null);
        };

        /// <summary>
        /// Reads a PageChangedArg JSON body and condenses its open pages into one ReadingState. For
        /// example, open pages {spine 3, page 4, count 10} and {spine 3, page 5, count 10} give a
        /// page-count sum of 20, a page index of 5 and a spine index of 3.
        /// </summary>
        private static Func<TinyRestRequest<string>, ITinyHttpReply> routeEpubPageChanged(IWordCountService wordCountService) => restRequest =>
        {
            allowCrossOrigin(restRequest.Response);
            using (var reader = new StreamReader(restRequest.Request.InputStream))
            {
                string resp = reader.ReadToEnd();
                Console.WriteLine(resp);

                // Deserialization and parseEpub run outside the try block, so their exceptions are
                // not turned into a text reply here.
                var payload = JsonConvert.DeserializeObject<PageChangedArg>(resp);
                var isPrePaginated = parseEpub(payload.EpubName).IsPrePaginated();
                var epubWordCount = getWordCount(wordCountService, payload.EpubName);
                if (epubWordCount != null)
                {
                    try
                    {
                        // An empty OpenPages list sums to 0, but Max then throws
                        // InvalidOperationException, which the catch below turns into a text
                        // reply.
                        var sumSpineItemPageCount = payload.OpenPages.Sum(x => x.SpineItemPageCount);
                        var spineItemPageIndex = payload.OpenPages.Max(x => x.SpineItemPageIndex);
                        var spineItemIndex = payload.OpenPages.Max(x => x.SpineItemIndex);
                        var state = ReadingState.New(payload.SpineItemCount, sumSpineItemPageCount, spineItemPageIndex, spineItemIndex,
                            epubWordCount, isPrePaginated, payload.IdRef, payload.ContentCFI);

                        if (eventsHandler != null)
                        {
                            eventsHandler.OnPageTurned(state);
                        }

                        Console.WriteLine("pageChanged handled");
                        return text("ok", logger);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("pageChanged error: " + e.StackTrace);
                        return text(e.StackTrace, logger);
                    }
                }
                else
                {
                    Console.WriteLine("pageChanged: Cannot parse word count");
                }

                // Reached only when getWordCount returned null.
                return text("Cannot parse word count", logger);
            }
        };

        /// <summary>
        /// productId must be an integer, since int.Parse throws FormatException otherwise. With no
        /// bookmark service, the reply is an empty JSON array.
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeGetBookmarks = (rq, rs, productId) =>
        {
            allowCrossOrigin(rs);

            var pid = int.Parse(productId);

            IEnumerable<EpubBookmarkJsModel> bookmarks;
            if (bookmarkService != null)
            {
                bookmarks = bookmarkService.GetBookmarks(pid);
            } else
            {
                bookmarks = new List<EpubBookmarkJsModel>();
            }

            return json(bookmarks);
        };

        /// <summary>
        /// The body is one bookmark as JSON. The reply is whatever bookmark the service returns
        /// from the upsert.
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, string, ITinyHttpReply> routeUpsertBookmarks = (rq, rs, productId) =>
        {
            allowCrossOrigin(rs);

            var pid = int.Parse(productId);

            using (var reader = new StreamReader(rq.InputStream))
            {
                var body = reader.ReadToEnd();
                var bookmark = JsonConvert.DeserializeObject<EpubBookmarkJsModel>(body);
                bookmark = bookmarkService.UpsertBookmark(pid, bookmark);
                return json(bookmark);
            }
        };

        /// <summary>
        /// Both path segments must be integers, and the boolean result is sent as the text "true"
        /// or "false".
        /// </summary>
        private static Func<ITinyHttpRequest, ITinyHttpResponse, Tuple<string, string>, ITinyHttpReply> routeDeleteBookmark = (rq, rs, args) =>
        {
            allowCrossOrigin(rs);
            var pid = int.Parse(args.Item1);
            var bookmarkId = int.Parse(args.Item2);
            var deleted = bookmarkService.DeleteBookmark(pid, bookmarkId);
            return text(deleted.ToString().ToLower(), null);
        };

        /// <summary>
        /// Both paths are made absolute, and the base gets exactly one trailing separator, so a
        /// sibling folder such as "www/ebooks2" does not pass as inside "www/ebooks". The
        /// comparison is ordinal and therefore case-sensitive. An empty EpubsFolder means the
        /// working directory. The caller's original path, not the normalised one, is returned.
        /// </summary>
        private static string inEpubsFolder(string fp)
        {
            var baseDir = Path.GetFullPath(string.IsNullOrEmpty(EpubsFolder) ? "." : EpubsFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(fp);
            if (!full.StartsWith(baseDir, StringComparison.Ordinal))
            {
                throw new UnauthorizedAccessException("Book path is outside the books folder");
            }

            return fp;
        }

        /// <summary>
        /// Uses two caches: the file bytes keyed by path, and the parsed book keyed by path plus
        /// password, so the same file opened with a different password is parsed again.
        /// </summary>
        public static EpubBook parseEpub(string epub)
        {
            var fp = inEpubsFolder(op_DivideGreater(EpubsFolder, epub + ".epub"));
            var pass = getPassword(epub);
            var key = new EpubParserCacheKey(fp, pass);
            var bytes = FileStreamCacheServer.fileStream.GetOrCreate(fp, () => File.ReadAllBytes(fp));

            return CacheProvider.EpubParserCache.GetOrCreate(
                key, () => EpubSharp.EpubReader.Read(new MemoryStream(bytes), pass, true));
        }

        /// <summary>
        /// Applies the same folder check as parseEpub before handing the path and password to the
        /// word-count service.
        /// </summary>
        public static WordCountItem getWordCount(IWordCountService wordCountService, string epub)
        {
            var passwd = getPassword(epub);
            var fp = inEpubsFolder(op_DivideGreater(EpubsFolder, epub + ".epub"));

            return wordCountService.GetWordCount(fp, passwd);
        }

        public static void stop()
        {
            if (listener != null)
            {
                listener.Close();
            }
        }

        /// <summary>
        /// Closes the current listener and starts a new TinyListener with the stored configuration.
        /// </summary>
        public static void restart()
        {
            if (listenerConf != null)
            {
                stop();
                listener = new TinyListener();
                listen(listenerConf, listener);
            }
        }

        /// <summary>
        /// Opens the file as a zip and reports whether any entry's name is a suffix of
        /// "__optimized/img.js", such as "__optimized/img.js" itself. Only entry names are read, so
        /// no password is needed.
        /// </summary>
        public static bool isOptimizedEpub(string epubfile)
        {
            using (var fs = File.OpenRead(epubfile))
            {
                if (fs != null)
                {
                    using (var zip = ZipFile.Read(fs))
                    {
                        var img = zip.Entries.Any(x => "__optimized/img.js".EndsWith(x.FileName));
                        return img;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the first entry whose name is a suffix of path and parses its content as a JSON
        /// string dictionary into optimizedData. When no entry matches, optimizedData keeps its
        /// previous value.
        /// </summary>
        public static void extractOptimizedData(string filepath, string path, string password)
        {
            using (var fs = File.OpenRead(filepath))
            {
                using (var ms = new MemoryStream())
                {
                    using (var zip = ZipFile.Read(fs))
                    {
                        var entry = zip.Entries.FirstOrDefault(x => path.EndsWith(x.FileName));
                        if (entry != null)
                        {
                            if (password != null)
                            {
                                entry.ExtractWithPassword(ms, password);
                            }
                            else
                            {
                                entry.Extract(ms);
                            }
                            // Rewinds after extraction so the reader starts at the beginning of
                            // the extracted bytes.
                            ms.Position = 0;

                            using (var sr = new StreamReader(ms))
                            {
                                optimizedData = Helpers.Helpers.fromJson<Dictionary<string, string>>(sr.ReadToEnd());
                                ms.Close();
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the optimized state only when the book differs from lastEpubExtracted;
        /// repeated requests for the same book reuse the stored flag and table.
        /// </summary>
        public static void checkExtractOptimizedDataRequired(string epub, string fp, string p, string password)
        {
            if (!epub.Equals(lastEpubExtracted))
            {
                // Short-circuits, so a pre-paginated book never has its zip scanned.
                epubOptimized = !parseEpub(epub).IsPrePaginated() && isOptimizedEpub(fp);
                lastEpubExtracted = epub;
                if (epubOptimized)
                {
                    extractOptimizedData(fp, "/__optimized/img.js", password);
                }
            }
        }

        /// <summary>
        /// Adds wildcard CORS headers so the reader page may call these routes from any origin.
        /// </summary>
        public static void allowCrossOrigin(ITinyHttpResponse rs)
        {
            rs.AddHeader("Access-Control-Allow-Headers", "*");
            rs.AddHeader("Access-Control-Allow-Origin", "*");
        }

        public static Stream getEmbeddedResource(string path)
        {
            var a = Assembly.GetExecutingAssembly();
            var resoucePath = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Last().Replace('/', '.');
            var s = a.GetManifestResourceStream(resoucePath);
            return s;
        }

        /// <summary>
        /// Must run before requests are served, because the handlers read the service properties
        /// assigned here. In each list, the more specific patterns come before the general ones
        /// they overlap, and the GET list ends with the "/{0}" catch-all.
        /// </summary>
        public static List<HttpRoute> getRoutes(
            IReaderEventsHandler peventsHandler,
            IWordCountService wordCountService,
            ReadingProgressService pprogressService,
            IUiInteraction puiInteraction,
            IEpubBookmarkService epubBookmarkService)
        {
            eventsHandler = peventsHandler;
            progressService = pprogressService;
            uiInteraction = puiInteraction;
            bookmarkService = epubBookmarkService;

            var routes = new List<HttpRoute>();
            routes.AddRange(GET(new List<IRouteHandler>
            {
                path("/", routeHomeFunc),
                path("/__optimized/img.js", routeOptimizedImgFunc),
                path("/ui/menuOpened", routeUiReadiumMenuOpened),
                path("/ui/menuClosed", routeUiReadiumMenuClosed),
                path("/closeBook", routeUiReadiumClosedBook),
                format<Tuple<string, string>>("/epub/__optimized/{0}/{1}", routeRessourceOptimized),
                format<Tuple<string, string>>("/epub/{0}/{1}", routeEpubRessources),
                format<string>("/parse/title/{0}", routeEpubTitle),
                format<string>("/summary/{0}", routeEpubSummary),
                format<string>("/parse/package/{0}", routeEpubParsePackage),
                format<string>("/parse/toc/{0}", routeEpubToc),
                format<string>("/parse/spines/{0}", routeEpubSpines),
                format<string>("/countWords/{0}", routeEpubCountWords(wordCountService)),
                format<string>("/readium/{0}", routeReadium),
                format<string>("/notify/{0}", routeUiReadiumNotify),
                // Bookmarks
                format<string>("/bookmarks/{0}", routeGetBookmarks),
                format<string>("/{0}", routeEpubServeHtmlReaderUiRessources)
            }));
            // The POST "/bookmarks/{0}" pattern matches the GET one and is told apart only by the
            // HTTP method.
            routes.AddRange(POST(new List<IRouteHandler>
            {
                path("/events/pageChanged", routeEpubPageChanged(wordCountService)),
                format<string>("/bookmarks/{0}", routeUpsertBookmarks)
            }));
            routes.AddRange(DELETE(new List<IRouteHandler>
            {
                format<Tuple<string, string>>("/bookmarks/{0}/{1}", routeDeleteBookmark)
            }));

            return routes;
        }
    }
}
