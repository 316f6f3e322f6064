/*
 * Serves text from a zip archive embedded as a manifest resource in this assembly. It takes the
 * last segment of filepath as the resource name and matches it against the resource names with
 * looser and looser tests. It then opens the matched resource as a zip and sends the entry named
 * by path as text. When no resource name matches, it replies 404.
 */
using EpubDotNet.Core.Helpers;
using Ionic.Zip;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TinyRestStandard.Http;
using TinyRestStandard.TinyRestStandard;
using static TinyRestStandard.TinyRestStandard.TinyRestStandard;

namespace EpubDotNet.Core.Routes
{
    //
    // HTTP reply for resource files embeded in the assembly
    [Serializable]
    public class ZippedResourceHttpReply : ITinyHttpReply
    {
        //
        // Sends file embeded in the assembly as http reply
        internal string path;
        internal string password;
        internal string filepath;
        /// <summary>
        /// GetExecutingAssembly gives the assembly holding this class, so only its embedded
        /// resources are searched.
        /// </summary>
        internal Assembly assembly;

        public ZippedResourceHttpReply(string filepath, string path, string password)
        {
            this.filepath = filepath;
            this.path = path;
            this.password = password;
            this.assembly = Assembly.GetExecutingAssembly();
        }

        public void Send(ITinyHttpRequest request, ITinyHttpResponse response)
        {
            var kind = Helpers.Helpers.getMimeType(this.path);
            if (kind != null)
            {
                response.ContentType = kind;
            }
            response.AddHeader("Access-Control-Allow-Origin", "*");

            // Keeps the last non-empty segment after splitting on '/'; for example,
            // "web/reader.zip" gives "reader.zip". An empty or all-slash filepath gives null, and
            // the looser tests below then throw as soon as any resource exists.
            var justFilename = filepath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault()?.Replace('/', '.');

            var list = assembly.GetManifestResourceNames();
            // The order is exact, case-insensitive, suffix, then substring. Each test runs only
            // when the earlier ones found nothing, and within a test the first name in manifest
            // order wins.
            var resourcename = list.FirstOrDefault(f => f == justFilename);

            if (resourcename == null)
            {
                resourcename = list.FirstOrDefault(f => f.ToLower() == justFilename.ToLower());
            }

            if (resourcename == null)
            {
                // Manifest names carry a namespace prefix, so "reader.zip" first matches a name
                // like "A.B.reader.zip" at this step.
                resourcename = list.FirstOrDefault(f => f.ToLower().EndsWith(justFilename.ToLower()));
            }

            if (resourcename == null)
            {
                resourcename = list.FirstOrDefault(f => f.ToLower().Contains(justFilename.ToLower()));
            }

            if (resourcename != null)
            {
                using (Stream resourceStream = assembly.GetManifestResourceStream(resourcename))
                {
                    if (resourceStream != null)
                    {
                        using (var s = Ionic.Zip.ZipFile.Read(resourceStream))
                        {
                            // path names the entry inside the archive; filepath only chose which
                            // resource to open.
                            var serverResource = new TextHttpReply(ZipHelpers.getZipFileAsText(s, path, password), (ILogger)null);
                            serverResource.Send(request, response);
                        }
                    }
                }
            }
            else
            {
                response.StatusCode = 404;
                close(response, (ILogger)null);
            }
        }
    }
}
