// Replacement of TinyRestStandard's routing: verb routes, exact paths and "{n}" path formats.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TinyRestStandard.Http;

namespace TinyRestStandard.Routing
{
    public class TinyRestRequest<T>
    {
        public ITinyHttpRequest Request { get; internal set; }

        public ITinyHttpResponse Response { get; internal set; }
    }

    public interface IRouteHandler
    {
        /// <summary>
        /// The handler to run for this (still escaped) path, or null when the path does not match.
        /// </summary>
        Func<ITinyHttpRequest, ITinyHttpResponse, ITinyHttpReply> Match(string path);
    }

    public class HttpRoute
    {
        public string Verb { get; }

        public IRouteHandler Handler { get; }

        public HttpRoute(string verb, IRouteHandler handler)
        {
            Verb = verb;
            Handler = handler;
        }
    }

    public static class Routing
    {
        class PathHandler : IRouteHandler
        {
            internal string path;
            internal Func<TinyRestRequest<string>, ITinyHttpReply> run;

            public Func<ITinyHttpRequest, ITinyHttpResponse, ITinyHttpReply> Match(string p) =>
                p == path ? (rq, rs) => run(new TinyRestRequest<string> { Request = rq, Response = rs }) : null;
        }

        class FormatHandler<T> : IRouteHandler
        {
            internal Regex pattern;
            internal Func<ITinyHttpRequest, ITinyHttpResponse, T, ITinyHttpReply> run;

            public Func<ITinyHttpRequest, ITinyHttpResponse, ITinyHttpReply> Match(string p)
            {
                var m = pattern.Match(p);
                if (!m.Success)
                {
                    return null;
                }

                var values = m.Groups.Cast<Group>().Skip(1).Select(g => (object)g.Value).ToArray();
                var arg = typeof(T) == typeof(string) ? (T)values[0] : (T)Activator.CreateInstance(typeof(T), values);
                return (rq, rs) => run(rq, rs, arg);
            }
        }

        public static IRouteHandler path(string path, Func<TinyRestRequest<string>, ITinyHttpReply> f) =>
            new PathHandler { path = path, run = f };

        /// <summary>
        /// "{n}" placeholders: constants match case-insensitively, a placeholder takes the shortest
        /// non-empty text, and the last one takes the rest of the path, '/' included.
        /// </summary>
        public static IRouteHandler format<T>(string fmt, Func<ITinyHttpRequest, ITinyHttpResponse, T, ITinyHttpReply> f)
        {
            var parts = Regex.Split(fmt, @"\{\d+\}");
            var expr = string.Join("", parts.Select((c, i) => Regex.Escape(c) + (i < parts.Length - 1 ? (i < parts.Length - 2 ? "(.+?)" : "(.+)") : "")));
            return new FormatHandler<T> { pattern = new Regex("^" + expr + "$", RegexOptions.IgnoreCase), run = f };
        }

        public static IEnumerable<HttpRoute> GET(List<IRouteHandler> handlers) => handlers.Select(h => new HttpRoute("GET", h));

        public static IEnumerable<HttpRoute> POST(List<IRouteHandler> handlers) => handlers.Select(h => new HttpRoute("POST", h));

        public static IEnumerable<HttpRoute> DELETE(List<IRouteHandler> handlers) => handlers.Select(h => new HttpRoute("DELETE", h));
    }
}
