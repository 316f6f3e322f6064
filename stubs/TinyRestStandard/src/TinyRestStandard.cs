// Replacement of TinyRestStandard's helpers: listen, close, text/json replies, ensureStartsWith.
using System.Text;
using Newtonsoft.Json;
using TinyRestStandard.Http;
using TinyRestStandard.TinyRestServer;

namespace TinyRestStandard.TinyRestStandard
{
    public class TextHttpReply : ITinyHttpReply
    {
        readonly string text;
        readonly ILogger logger;

        public TextHttpReply(string text, ILogger logger)
        {
            this.text = text;
            this.logger = logger;
        }

        public void Send(ITinyHttpRequest request, ITinyHttpResponse response)
        {
            var bytes = Encoding.UTF8.GetBytes(text ?? "");
            response.OutputStream.Write(bytes, 0, bytes.Length);
            TinyRestStandard.close(response, logger);
        }
    }

    public class ImgHttpReply : ITinyHttpReply
    {
        readonly byte[] bytes;

        public ImgHttpReply(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public void Send(ITinyHttpRequest request, ITinyHttpResponse response)
        {
            response.OutputStream.Write(bytes, 0, bytes.Length);
            TinyRestStandard.close(response, null);
        }
    }

    class JsonHttpReply : ITinyHttpReply
    {
        internal object value;

        public void Send(ITinyHttpRequest request, ITinyHttpResponse response)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
            response.ContentType = "application/json";
            response.OutputStream.Write(bytes, 0, bytes.Length);
            TinyRestStandard.close(response, null);
        }
    }

    public static class TinyRestStandard
    {
        public static void listen(HttpServerConfig config, ITinyHttpListener listener)
        {
            ((TinyListener)listener).Start(config);
        }

        /// <summary>
        /// Flushes and ends the response.
        /// </summary>
        public static void close(ITinyHttpResponse response, ILogger logger)
        {
            response.OutputStream.Flush();
            (response as ListenerResponse)?.Close();
        }

        public static ITinyHttpReply text(string text, ILogger logger) => new TextHttpReply(text, logger);

        public static ITinyHttpReply json(object value) => new JsonHttpReply { value = value };

        public static string ensureStartsWith(string prefix, string s) => s.StartsWith(prefix) ? s : prefix + s;
    }
}
