// Replacement of TinyRestStandard's server: an HttpListener on localhost that runs the routes one request at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using TinyRestStandard.Http;
using TinyRestStandard.Routing;

namespace TinyRestStandard.TinyRestServer
{
    public enum HttpSchema
    {
        HTTP
    }

    public class HttpServerConfig
    {
        public HttpSchema Schema { get; set; }

        public int Port { get; set; }

        public string BasePath { get; set; }

        public List<HttpRoute> Routes { get; set; }

        public ILogger Logger { get; set; }
    }

    public class ConsoleLogger : ILogger
    {
        public void Log(string message)
        {
            Console.WriteLine(message);
        }
    }

    public interface ITinyHttpListener
    {
        void Close();
    }

    public class TinyListener : ITinyHttpListener
    {
        HttpListener listener;

        /// <summary>
        /// Binds at once (throws when the port is taken), then serves on a background thread.
        /// </summary>
        internal void Start(HttpServerConfig config)
        {
            var basePath = "/" + (config.BasePath ?? "").Trim('/');
            listener = new HttpListener();
            listener.Prefixes.Add($"{config.Schema.ToString().ToLower()}://localhost:{config.Port}{basePath.TrimEnd('/')}/");
            listener.Start();
            var l = listener;
            new Thread(() => Serve(l, config)) { IsBackground = true }.Start();
        }

        static void Serve(HttpListener l, HttpServerConfig config)
        {
            while (l.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                Handle(context, config);
            }
        }

        static void Handle(HttpListenerContext context, HttpServerConfig config)
        {
            var request = new ListenerRequest(context.Request);
            var response = new ListenerResponse(context.Response);
            try
            {
                var path = context.Request.Url.AbsolutePath;
                var run = config.Routes
                    .Where(r => string.Equals(r.Verb, context.Request.HttpMethod, StringComparison.OrdinalIgnoreCase))
                    .Select(r => r.Handler.Match(path))
                    .FirstOrDefault(h => h != null);
                if (run == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    run(request, response).Send(request, response);
                }
            }
            catch (Exception e)
            {
                config.Logger?.Log(e.ToString());
                try
                {
                    response.StatusCode = 500;
                }
                catch (Exception)
                {
                    // the reply had already started
                }
            }
            finally
            {
                response.Close();
            }
        }

        public void Close()
        {
            if (listener != null && listener.IsListening)
            {
                listener.Close();
            }
        }
    }

    class ListenerRequest : ITinyHttpRequest
    {
        readonly HttpListenerRequest request;

        public ListenerRequest(HttpListenerRequest request)
        {
            this.request = request;
        }

        public IEnumerable<KeyValuePair<string, string>> QueryString =>
            request.QueryString.AllKeys.Where(k => k != null).Select(k => new KeyValuePair<string, string>(k, request.QueryString[k]));

        public Stream InputStream => request.InputStream;
    }

    class ListenerResponse : ITinyHttpResponse
    {
        readonly HttpListenerResponse response;
        bool closed;

        public ListenerResponse(HttpListenerResponse response)
        {
            this.response = response;
        }

        public string ContentType { set => response.ContentType = value; }

        public int StatusCode { set => response.StatusCode = value; }

        public Stream OutputStream => response.OutputStream;

        public void AddHeader(string name, string value) => response.AddHeader(name, value);

        internal void Close()
        {
            if (closed)
            {
                return;
            }

            closed = true;
            try
            {
                response.Close();
            }
            catch (Exception)
            {
                // the client has gone
            }
        }
    }
}
