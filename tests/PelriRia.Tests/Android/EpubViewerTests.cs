/*
 * Builds a one-chapter EPUB in a temporary folder and opens it with EpubViewer. It then starts the
 * viewer's server from a thread-pool thread and waits for the host's UI work to finish before
 * checking the result. The checks cover the book title read from the package, the WebView's
 * address and JavaScript setting, and a real HTTP fetch of that address. xUnit makes a new
 * instance for each test, so each test gets its own folder. Dispose stops the server and deletes
 * that folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Webkit;
using EpubDotNet.Core.Data;
using EpubDotNet.Core.Droid;
using Xunit;

namespace PelriRia.Tests.Droid
{
    // EpubDotNet.Core.Droid's EpubViewer on the Android stand-in: the reader view as ReadiumReaderView drives it.
    // EpubDotNet.Core's Server is static, so every test class that starts it shares this collection.
    [Collection("EpubDotNet.Core.Server")]
    public class EpubViewerTests : IDisposable
    {
        /// <summary>
        /// Created when the instance is built and deleted recursively in Dispose, so no book
        /// outlives its test.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory("epubviewer").FullName;
        EpubViewer viewer;

        public void Dispose()
        {
            // The viewer is null if the test failed before creating it. The null check keeps
            // Dispose from throwing over the first failure.
            viewer?.StopEpubServer();
            Directory.Delete(folder, true);
        }

        // <folder>/<name>.epub with one chapter.
        void MakeBook(string name)
        {
            // With using var, the archive is disposed when MakeBook returns, and only then is it
            // complete on disk. That is why the viewer can read the book only after MakeBook has
            // returned.
            using var zip = ZipFile.Open(Path.Combine(folder, name + ".epub"), ZipArchiveMode.Create);
            void Add(string path, string text)
            {
                // Each entry's writer is closed before the next CreateEntry, because an archive in
                // Create mode lets only one entry be open at a time. Using UTF8Encoding(false)
                // writes no byte-order mark, so each entry holds exactly the given text.
                using var writer = new StreamWriter(zip.CreateEntry(path).Open(), new UTF8Encoding(false));
                writer.Write(text);
            }
            Add("mimetype", "application/epub+zip");
            // The rootfile path points at OEBPS/content.opf. Its dc:title, "Small Book", is what
            // the viewer must report as Title.
            Add("META-INF/container.xml", "<?xml version=\"1.0\"?><container version=\"1.0\" xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\"><rootfiles><rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>");
            Add("OEBPS/content.opf", "<?xml version=\"1.0\" encoding=\"utf-8\"?><package xmlns=\"http://www.idpf.org/2007/opf\" version=\"3.0\" unique-identifier=\"id\"><metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:identifier id=\"id\">test</dc:identifier><dc:title>Small Book</dc:title><dc:language>en</dc:language><meta property=\"dcterms:modified\">2024-01-01T00:00:00Z</meta></metadata><manifest><item id=\"nav\" href=\"nav.xhtml\" media-type=\"application/xhtml+xml\" properties=\"nav\"/><item id=\"ch1\" href=\"ch1.xhtml\" media-type=\"application/xhtml+xml\"/></manifest><spine><itemref idref=\"ch1\"/></spine></package>");
            Add("OEBPS/nav.xhtml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><html xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:epub=\"http://www.idpf.org/2007/ops\"><head><title>Contents</title></head><body><nav epub:type=\"toc\"><ol><li><a href=\"ch1.xhtml\">One</a></li></ol></nav></body></html>");
            Add("OEBPS/ch1.xhtml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>One</title></head><body><p>Once upon a time.</p></body></html>");
        }

        [Fact]
        public async Task StartingTheServerLoadsTheReaderPageIntoItsWebView()
        {
            MakeBook("small book");
            var activity = new Activity();
            // The book name contains a space, which must show up percent-encoded as small%20book
            // in the reader URL checked below.
            viewer = new EpubViewer(activity) { EpubsFolder = folder, EpubName = "small book", Password = "" };
            viewer.Init(activity);

            // As ReadiumReaderView does it: off the UI thread; the load is posted to it.
            await Task.Run(() => viewer.StartEpubServer(42, new UserSettings()));
            // The load is posted to the UI thread, so it has to run before the WebView is
            // inspected. WaitIdle reports through its boolean whether the host got there.
            Assert.True(AndroidHost.WaitIdle());

            Assert.Equal("Small Book", viewer.Title);
            // The reader's WebView is expected to be the viewer's first child view.
            var webView = (WebView)viewer.GetChildAt(0);
            // Any port on localhost is accepted. The encoded book name must come first, and the
            // URL must end with the productId of 42 that was passed to StartEpubServer.
            Assert.Matches(@"^http://localhost:\d+/reader\.html\?epub=small%20book&.*&productId=42$", webView.Url);
            Assert.True(webView.Settings.JavaScriptEnabled);
            using var http = new HttpClient();
            // A real request to the WebView's own URL shows that the server is listening and
            // serving the reader page, not just that an address was built.
            var reply = await http.GetAsync(webView.Url);
            Assert.Equal("text/html", reply.Content.Headers.ContentType?.MediaType);
            Assert.Contains("reader.js", await reply.Content.ReadAsStringAsync());
        }
    }
}
